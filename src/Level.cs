/*
 * Serializable level data holding an integer array of dishes, editable in the Inspector.
 */
using UnityEngine;



[System.Serializable]
public class Level
{
    public int[] Dishes;
}
