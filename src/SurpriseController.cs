/*
 * Runs the surprise ability. A counter assigned through FragsToSurprise drives the death bar and
 * the surprise button. While the ability is enabled, Update moves a shadow marker with device tilt
 * between two border transforms and grows it over DeltaFallTime seconds. It then instantiates one
 * surprise at the marker's position, cycling through Surprises. EnableSurprise and DisableSurprise
 * reset the counter, the fall timer and the drop flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class SurpriseController : MonoBehaviour
{
    public static SurpriseController Instance;
    public List<Surprise> Surprises;
    public GameObject Shadow;
    public GameObject ShadowSprite;
    public float ShadowX;
    public int CurrentFragsToSurprise;
    public float CurrentFallTime;
    public Transform LeftBorder;
    public Transform RightBorder;
    public bool IsSurpriseEnabled;
    public bool IsSurpriseInstantiated;
    public bool IsSurpriseWasShown;
    public int CurrentSurpriseIndex;

    public float DeltaFallTime = 3f;

    public int FragsToSurprise
    {
        get
        {
            return CurrentFragsToSurprise;
        }
        set
        {
            CurrentFragsToSurprise = value;
            // The ability sound plays only while the button is still hidden, so it marks the first
            // crossing of the threshold.
            if (CurrentFragsToSurprise >= ChaptersController.Instance.CurrentStageSettings.FragsToSurprise)
            {
                if (!UIGameViewController.Instance.SurpriseButton.activeSelf)
                {
                    SoundController.Instance.PlaySound("Ability_MassDeath");
                }
                UIGameViewController.Instance.SurpriseButton.SetActive(true);
            }
            // Charge is the counter divided by the stage threshold, so 3 of 12 gives 0.25. The bar
            // shows below 1, and the button shows at 1 or above.
            UIGameViewController.Instance.DeathBar.Value = Charge;
            UIGameViewController.Instance.DeathBar.gameObject.SetActive(Charge < 1f);
            UIGameViewController.Instance.SurpriseButton.gameObject.SetActive(Charge >= 1f);
        }
    }

    public float Charge
    {
        get
        {
            return CurrentFragsToSurprise / (float)ChaptersController.Instance.CurrentStageSettings.FragsToSurprise;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (IsSurpriseEnabled)
        {
            // Tilt accumulates at 0.3 times the x acceleration each frame. Only the applied
            // position is clamped, so ShadowX itself can drift past the borders.
            ShadowX = ShadowX + Input.acceleration.x * 0.3f;
            Shadow.transform.position = new Vector2(Mathf.Clamp(ShadowX, LeftBorder.position.x, RightBorder.position.x), Shadow.transform.position.y);

            // IsSurpriseInstantiated allows one drop per enable, until EnableSurprise or
            // DisableSurprise clears it.
            if (Time.time - CurrentFallTime > DeltaFallTime && !IsSurpriseInstantiated)
            {
                // The index wraps after 5, so indices run 0 to 5 and back to 0. Surprises
                // therefore needs at least six entries.
                if (CurrentSurpriseIndex > 5)
                {
                    CurrentSurpriseIndex = 0;
                }
                Object.Instantiate(Surprises[CurrentSurpriseIndex], Shadow.transform.position, Quaternion.identity);
                IsSurpriseInstantiated = true;
                CurrentSurpriseIndex = CurrentSurpriseIndex + 1;
            }
            else
            {
                // Child scale is the elapsed fraction clamped to 0.4 to 1 and then multiplied by
                // 1.2. Example: 1.5 s of 3 gives 0.6. After the drop it stays at 1.2.
                Shadow.transform.GetChild(0).localScale = Vector3.one * Mathf.Clamp(((Time.time - CurrentFallTime) / DeltaFallTime), 0.4f, 1f) * 1.2f;
            }

        }
    }

    /// <summary>
    /// Sets the counter directly, so the FragsToSurprise setter and its bar update do not run. The
    /// first enable shows the tilt tutorial instead of the falling sound.
    /// </summary>
    public void EnableSurprise()
    {
        IsSurpriseEnabled = true;
        Shadow.SetActive(true);
        CurrentFallTime = Time.time;
        IsSurpriseInstantiated = false;
        CurrentFragsToSurprise = 0;
        UIGameViewController.Instance.SurpriseButton.SetActive(true);

		if (!IsSurpriseWasShown)
		{
            UIGameViewController.Instance.ShowTiltTutorial();
            IsSurpriseWasShown = true;
        }
		else
		{
            SoundController.Instance.PlaySound("Falling");
        }
    }

    /// <summary>
    /// Charge becomes 0 and is pushed to the bar value. The visibility of the bar and the button is
    /// left unchanged.
    /// </summary>
    public void DisableSurprise()
    {
        IsSurpriseEnabled = false;
        Shadow.SetActive(false);
        CurrentFallTime = Time.time;
        IsSurpriseInstantiated = false;
        CurrentFragsToSurprise = 0;
        UIGameViewController.Instance.DeathBar.Value = Instance.Charge;
    }
}
