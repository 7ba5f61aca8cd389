using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The buttons that switch between the shop and the kitchen; the scene starts with both hidden.
/// </summary>
public class RoomButtons : MonoBehaviour
{
    public Button KitchenButton;
    public Button ShopButton;
}
