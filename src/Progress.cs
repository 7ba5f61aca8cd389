/*
 * Scales a filler transform's x axis to show a fraction of a bar.
 */
using UnityEngine;

public class Progress : MonoBehaviour
{
    [SerializeField]
    private Transform progressBarFiller;
    private float maxWidth;

    void Start()
    {
        maxWidth = GetComponent<RectTransform>().rect.width;
    }

    public void SetPercentage(float percentage)
    {
        // The value is a fraction: 0.5 sets the x scale to half, and y and z are kept.
        progressBarFiller.localScale = new Vector3(percentage, progressBarFiller.localScale.y, progressBarFiller.localScale.z);
    }
}
