/*
 * Holds parallel arrays of audio names and weights, plus a stored total weight.
 */
using UnityEngine;

public class AudioEntity : MonoBehaviour
{
    public string[] audioNames;
    public int[] weights;
    public int allWeight;
}
