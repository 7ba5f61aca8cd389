/*
 * Shows the kitchen's heart total and income each frame, and scales a bar by hearts.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsLeft : MonoBehaviour
{
    [SerializeField]
    private KitchenManager kitchenManager;
    [SerializeField]
    private Text heartCountText;
    [SerializeField]
    private Text heartIncomeText;


    [SerializeField]
    private Transform m_bar;
    

    private void Update()
    {
        heartCountText.text = kitchenManager.TotalHearts.ToString();
        // The per-second rate times 60, so 0.5 per second reads "30 / min".
        heartIncomeText.text = $"{kitchenManager.TotalIncomePerSecond*60} / min";


        // 100 hearts give the bar a scale of 1; more hearts stretch it past that.
        m_bar.localScale = new Vector3(kitchenManager.TotalHearts/100f, 1, 1);
    }
}
