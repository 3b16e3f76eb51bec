using UnityEngine;
using System.Collections;

/// <summary>
/// Awards one to three stars from the share of hurdles jumped perfectly.
/// </summary>
public class StarsPerLevel : MonoBehaviour
{
    [HideInInspector]
    public int PerfectJumpCount;
    float result;
    LevelCompleteListener Complete;

    void Start()
    {

    }

    /*
     * Function:    ShowStars()
     * Call from:   External
     * Parameters:  -
     * Description: Calculates star rating based on perfect jump percentage and assigns it.
     */
    public void ShowStars()
    {
        Complete = GameObject.FindWithTag("LevelComplete").GetComponent<LevelCompleteListener>();
        // Example: 7 perfect jumps out of 10 hurdles gives 70, which earns 2 stars. Below 50 gives
        // 1 star, 50 to 90 inclusive gives 2, above 90 gives 3. With zero hurdles and zero jumps
        // the result is NaN, which matches no branch.
        result = ((float)PerfectJumpCount / Constants.Hurdles_per_Level[UserPrefs.currentLevel] * 100);

        if (result < 50)
        {
            AssignStars(1);
        }
        else if (result >= 50 && result <= 90)
        {
            AssignStars(2);
        }
        else if (result > 90)
        {
            AssignStars(3);
        }

    }

    /*
     * Function:    AssignStars(int Stars)
     * Call from:   ShowStars
     * Parameters:  Stars - the star count to award
     * Description: Saves the star count for the level and starts the star animations.
     */
    void AssignStars(int Stars)
    {
        // The reward is 100 per star, so 3 stars give 300.
        Constants.LEVEL_COMPLETE_REWARD = Stars * 100;
        StartCoroutine(StarsAnimations(Stars));
        // Only levels 0 to 23 are stored. A lower rating on replay never replaces the best, and
        // saving happens only when the best rises.
        for (int i = 0; i < UserPrefs.LevelsStars.Length; i++)
        {
            if (i == UserPrefs.currentLevel)
            {
                if (UserPrefs.LevelsStars[i] < Stars)
                {
                    UserPrefs.LevelsStars[i] = Stars;
                    UserPrefs.Save();
                }
                break;
            }
        }
    }

    /*
     * Function:    StarsAnimations(int starCount)
     * Call from:   AssignStars
     * Parameters:  starCount - how many stars to animate
     * Description: Coroutine that sequentially displays and animates star images.
     */
    IEnumerator StarsAnimations(int starCount)
    {
        // Stars appear right, middle, then left. The first shows at 0.2s and the rest follow every
        // 1.2s, so three stars finish at 2.6s.
        yield return new WaitForSeconds(0.2f);
        Complete.RightStar.enabled = true;
        Complete.RightStar.GetComponent<Animator>().SetBool("Star", true);
        if (starCount != 1)
        {
            yield return new WaitForSeconds(1.2f);
            Complete.MiddleStar.enabled = true;
            Complete.MiddleStar.GetComponent<Animator>().SetBool("Star", true);
        }
        if (starCount != 1 && starCount != 2)
        {
            yield return new WaitForSeconds(1.2f);
            Complete.LeftStar.enabled = true;
            Complete.LeftStar.GetComponent<Animator>().SetBool("Star", true);
        }
    }
}
