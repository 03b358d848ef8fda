/*
 * Sets one checkpoint's starting flags from its zero-based position in an episode. Only City
 * checkpoints are configured: the first is unlocked and the sixth is a locked boss.
 */
using UnityEngine;
using Enums;

public class Checkpoint
{
    public bool Unlocked;
    public bool Boss;
    public bool Endless;
    public float BestTime;


    public Checkpoint() {}

    public void Init(int checkpoint, Enums.Episode episodeCode)
    {
        // Shifts the zero-based argument to the 1-based case labels, so Init(5, City) becomes 6
        // and gives a locked boss checkpoint. For other episodes, or numbers outside 1 to 6,
        // nothing is assigned and the fields keep their defaults.
        checkpoint += 1;
        switch (episodeCode)
        {
            case Enums.Episode.City:
                switch (checkpoint)
                {
                    case 1:
                        Unlocked = true;
                        break;
                    case 2:
                        Unlocked = false;
                        break;
                    case 3:
                        Unlocked = false;
                        break;
                    case 4:
                        Unlocked = false;
                        break;
                    case 5:
                        Unlocked = false;
                        break;
                    case 6:
                        Unlocked = false;
                        Boss = true;
                        break;
                }
                break;
        }
    }
}
