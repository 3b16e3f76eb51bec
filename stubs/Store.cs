// Stand-in for the in-app store: it answers unpaid. A purchase is refused and a restore finds
// nothing, unless a test's own call has marked the product owned.
using System.Collections.Generic;
using System.Linq;

public static class Store
{
	static HashSet<string> owned = new HashSet<string> ();

	// For tests only: a purchase the test has made.
	public static void MarkOwnedForTest (string productId) { owned.Add (productId); }
	internal static void Clear () { owned.Clear (); }

	public static bool Purchase (string productId)
	{
		bool paid = owned.Contains (productId);
		UnityEngine.Engine.Print ("[store] purchase " + productId + ": " + (paid ? "paid" : "refused"));
		return paid;
	}

	public static string[] RestoreCompletedTransactions ()
	{
		UnityEngine.Engine.Print ("[store] restore: " + (owned.Count == 0 ? "nothing owned" : string.Join (",", owned)));
		return owned.ToArray ();
	}
}
