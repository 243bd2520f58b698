/*
 * Displays a single digit by activating only the child object at that index.
 */
using System.Collections.Generic;
using UnityEngine;

public class Number : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> numbers;

    public void Show(int integer)
    {
        // Out-of-range values show an end digit: for example, 12 shows index 9 and -3 shows index
        // 0.
        integer = Mathf.Clamp(integer, 0, 9);
        for (int i = 0; i < numbers.Count; i++)
        {
            GameObject number = numbers[i];
            number.SetActive(i == integer);
        }
    }
}
