/*
 * Holds the type, size flag and index of one obstacle slot.
 */
using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
    public OBSTACLE_TYPE obstacleType;
    public bool isSmall;
    public int index;
}
