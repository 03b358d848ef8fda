/*
 * Measures how far the player's car travels horizontally during a jump and shows it on screen.
 * Update watches the shared CarInfo jump and land flags. On take-off it stores the start x and
 * polls UpdateText every 0.1 s. On landing it stops polling and takes a final reading rounded to
 * one decimal. That reading is added to the lifetime and per-run jump totals and passed to
 * CheckRecord, which sets the Animator's Show, Score and New Best flags.
 */
using System;
using Bellaria;
using Bellaria.Localization;
using UnityEngine;
using UnityEngine.UI;

public class SkijumpMeter : MonoBehaviour
{

    public Text currentScore;
    public Text bestScore;

    private Car carController;
    private float jumpLength;
    private float bestJump;

    private bool landRegistered;
    private bool jumpRegistered;
    private float jumpPositionX;

    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
        bestJump = PlayerProgression.LongJumpRecord;
        bestScore.text = BellariaLanguageManager.GetText("Game.Best") + " " + bestJump.ToString("F1") + "m";


        // If no object is tagged Player, the exception is only logged and carController stays
        // null.
        try
        {
            carController = GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
        }
        catch (Exception e)
        {
            Debug.Log("couldn't find player object: " + e.Message);
        }
    }

    private void UpdateText()
    {
        jumpLength = CalculateDistance(jumpPositionX, carController.transform.position.x);
        if (jumpLength < 0)
            jumpLength = 0;

        // The reading is displayed only once it passes 15 m; shorter hops update jumpLength
        // silently.
        if (jumpLength > 15f)
        {
            currentScore.text = jumpLength.ToString("F0") + "<size=6>m</size>";
            anim.SetBool("Show",true);
        }

    }

    void Update()
    {
        if (GameManager.IsPaused)
            return;

        if (CarInfo.playerJumped && !CarInfo.playerLanded)
        {
            // jumpRegistered makes take-off handling run once per jump, until the landing branch
            // clears it.
            if (!jumpRegistered)
            {
               
                jumpPositionX = carController.transform.position.x;
                jumpRegistered = true;
                landRegistered = false;
                anim.SetBool("Score",false);
                anim.SetBool("New Best",false);

                InvokeRepeating("UpdateText", 0.1f, 0.1f);
            }
        }
        else if (CarInfo.playerLanded && !landRegistered)
        {
            CancelInvoke("UpdateText");

            if (jumpLength < 0)
                jumpLength = 0;

            // Recomputed from the landing position, then rounded to one decimal, e.g. 123.46 units
            // apart gives 12.3 m.
            UpdateText();
            jumpLength = (float) Math.Round(jumpLength, 1);
           
            PlayerProgression.Statsit.MetersJumped += jumpLength;
            CarInfo.metersJumped += jumpLength;
            CheckRecord(jumpLength);
            landRegistered = true;
            jumpRegistered = false;
            jumpLength = 0f;
        }
    }

    static float CalculateDistance(float startPosition, float currentPosition)
    {
        // Ten world units count as one metre; for example, x moving from 50 to 173 gives 12.3.
        return (currentPosition - startPosition)/10f;
    }

    void CheckRecord(float jump)
    {
        if (jump > bestJump)
        {
            PlayerProgression.LongJumpRecord = jump;
            bestJump = jump;
            bestScore.text = BellariaLanguageManager.GetText("Game.BestScoreNew") + " " + jump.ToString("F1") + "m";
            anim.SetBool("New Best",true);
        }
        else
        {
            
            anim.SetBool("Score",true);
        }
        // Show is cleared in both cases, hiding the live readout after landing.
        anim.SetBool("Show",false);
    }
}
