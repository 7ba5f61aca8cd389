using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the chance that a hero comes back from its next trip; Hero's trip uses the same rule.
/// </summary>
public class ReturnChance : MonoBehaviour
{
    /// <summary>
    /// Each heart adds 10%, so a hero with no health never comes back and ten hearts make it sure.
    /// </summary>
    public static int GetChance(int health)
    {
        return health * 10;
    }

    public void UpdateChance(int health)
    {
        GetComponent<Text>().text = GetChance(health) + "%";
    }
}
