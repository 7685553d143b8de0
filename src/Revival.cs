/*
 * Counts down the revival offer with a radial fill. Each frame while open, it subtracts
 * deltaTime/5, so the fill drains from 1 to 0 in about five seconds and then closes the popup.
 * Disabling the object resets the fill to 1.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * Show the revival offer
 */
public class Revival : MonoBehaviour
{
    public Image full;
    bool isOpened = false;
    float fillAmount = 1;

    void OnEnable()
    {
        isOpened = true;
    }

    void Update()
    {
        if (isOpened)
            fillAmount -= Time.deltaTime / 5;
        full.fillAmount = fillAmount;

        if (fillAmount < 0 && isOpened)
        {
            isOpened = false;
            Notification.Notify.ClosePopUp();
        }
    }

    void OnDisable()
    {
        isOpened = false;
        full.fillAmount = 1;
        fillAmount = 1;
    }
}
