/*
 * Holds the game's shared state in static fields: a product time and a block drop speed with their
 * step rates, limits and starting values, plus level, score, combo, destroyed-block count and
 * flags. Because the fields are static, their values last for the whole app session and across
 * scene loads. Score changes go through AddScore, which turns a count into points, raises the high
 * score and writes both to tagged UI Text objects. The rates and limits are only stored here, and
 * no code here applies them.
 */
using UnityEngine;
using UnityEngine.UI;
public static class GlobalParameter
{
    /// <summary>
    /// Not read or reset by any code here, so it keeps counting across Resetparameter calls.
    /// </summary>
    public static int deadtimes;
    private static float productTime = 3;
    private static float productTimeRate = 0.2f;
    private static float productTimemin = 0.6f;
    private static float productTimeOrigin = 3f;
    private static float blockDropSpeed = 1.5f;
    private static float blockDropSpeedRate = 0.25f;
    private static float blockDropSpeedmax = 6.6f;
    private static float blockDropSpeedOrigin = 1.5f;
    private static int level = 1;
    private static int levelrate = 29;
    private static bool gameOver = false;
    private static int Combo = 0;
    private static int destoryBlocks = 0;
    private static int highestCombo = 0;
    private static int score;
    private static int highestScore;
    public static bool musicon = true;
    public static string removeads = "no";
    public static string UserId = string.Empty;
    public static bool freeze = false;
    public static int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }

    public static int Levelrate
    {
        get
        {
            return levelrate;
        }

        set
        {
            levelrate = value;
        }
    }

    public static float BlockDropSpeed
    {
        get
        {
            return blockDropSpeed;
        }
        set
        {
            blockDropSpeed = value;
        }
    }

    public static float BlockDropSpeedRate
    {
        get
        {
            return blockDropSpeedRate;
        }

        set
        {
            blockDropSpeedRate = value;
        }
    }

    public static float BlockDropSpeedmax
    {
        get
        {
            return blockDropSpeedmax;
        }

        set
        {
            blockDropSpeedmax = value;
        }
    }

    public static float BlockDropSpeedOrigin
    {
        get
        {
            return blockDropSpeedOrigin;
        }

        set
        {
            blockDropSpeedOrigin = value;
        }
    }

    public static float ProductTimeOrigin
    {
        get
        {
            return productTimeOrigin;
        }

        set
        {
            productTimeOrigin = value;
        }
    }

    public static float ProductTimemin
    {
        get
        {
            return productTimemin;
        }

        set
        {
            productTimemin = value;
        }
    }

    public static float ProductTime
    {
        get
        {
            return productTime;
        }

        set
        {
            productTime = value;
        }
    }

    public static float ProductTimeRate
    {
        get
        {
            return productTimeRate;
        }

        set
        {
            productTimeRate = value;
        }
    }

    public static bool GameOver
    {
        get
        {
            return gameOver;
        }

        set
        {
            gameOver = value;
        }
    }

    /// <summary>
    /// Read-only, so it changes only through AddDestoryBlocks and is zeroed by Resetparameter.
    /// </summary>
    public static int DestoryBlocks
    {
        get
        {
            return destoryBlocks;
        }
    }

    public static void AddDestoryBlocks()
    {
        destoryBlocks++;
    }

    /// <summary>
    /// Raised only by AddCombo and zeroed by Resetparameter, so it is per run, unlike HighestScore.
    /// </summary>
    public static int HighestCombo
    {
        get
        {
            return highestCombo;
        }
    }

    public static int Score
    {
        get
        {
            return score;
        }

        set
        {
            score = value;
        }
    }

    public static int HighestScore
    {
        get
        {
            return highestScore;
        }

        set
        {
            highestScore = value;
        }
    }

    /// <summary>
    /// Maps the count to points: 1 gives 20, 2 gives 50, 3 gives 150, 4 gives 300, 5 gives 600, 6
    /// or more gives 1000, and -1 gives 2. Zero and other negatives add nothing but still refresh
    /// the UI. For example, AddScore(3) at a score of 100 gives 250.
    /// </summary>
    public static void AddScore(int ascore = 1)
    {
        if (ascore == 1)
        {
            score += 20;
        }
        if (ascore == 2)
        {
            score += 50;
        }
        if (ascore == 3)
        {
            score += 150;
        }
        if (ascore == 4)
        {
            score += 300;
        }
        if (ascore == 5)
        {
            score += 600;
        }
        if (ascore == 6)
        {
            score += 1000;
        }
        if (ascore > 6)
        {
            score += 1000;
        }
        if (ascore == -1)
        {
            score += 2;
        }
        if (HighestScore < score)
        {
            HighestScore = score;
        }
        updateUI();
    }

    /// <summary>
    /// Adds a, which may be negative, to the current combo, and keeps the largest value seen as
    /// highestCombo.
    /// </summary>
    public static void AddCombo(int a = 1)
    {
        Combo += a;
        if (Combo > highestCombo)
        {
            highestCombo = Combo;
        }
    }
    public static void ResetCombo()
    {
        Combo = 0;
    }
    public static void updateUI()
    {
        // Needs one active object tagged ScoreValue and one tagged HighestScore, each with a Text
        // component; otherwise the lookup returns null and this line throws.
        GameObject.FindGameObjectWithTag("ScoreValue").GetComponent<Text>().text = string.Empty + score;
        GameObject.FindGameObjectWithTag("HighestScore").GetComponent<Text>().text = string.Empty + HighestScore;
    }

    /// <summary>
    /// Resets only the per-run values; highestScore, deadtimes, Levelrate, the rates, limits and
    /// starting values, musicon, removeads and UserId are left unchanged.
    /// </summary>
    public static void Resetparameter()
    {
        productTime = productTimeOrigin;
        blockDropSpeed = blockDropSpeedOrigin;
        level = 1;
        Combo = 0;
        score = 0;
        highestCombo = 0;
        gameOver = false;
        destoryBlocks = 0;
        freeze = false;
    }
}
