/*
 * Counts a level timer down once per second in timeText as minutes:seconds, and shrinks fuelBar on
 * each tick. SetLevelTime takes the starting minutes from TruckSelection.truckFuel, keeps both
 * parts as strings and schedules Counter. Counter steps the time down until the text reads 0:00,
 * then cancels itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
    public Text timeText;
    string minutesString;
    string secondsString;

    public RectTransform fuelBar;

    void Start()
    {
        SetLevelTime();
    }

    void Counter()
    {
        if (!timeText.text.Contains("0:00"))
        {
            MinutesSeconds(minutesString, secondsString);
        }
        else if (timeText.text.Contains("0:00"))
        {
            CancelInvoke("Counter");
        }
    }

    void MinutesSeconds(string minutes, string seconds)
    {
        // At a whole minute the seconds wrap to 59 and the minutes drop by one, so 5:00 becomes
        // 4:59.
        if (seconds.Contains("00"))
        {
            seconds = "59";
            minutes = (int.Parse(minutes) - 1).ToString();
            minutesString = minutes;
            secondsString = seconds;
        }
        else
        {
            secondsString = (int.Parse(seconds) - 1).ToString();
        }

        // Keeps two digits, so 9 shows as 09.
        if (secondsString.Length == 1)
            secondsString = "0" + secondsString;

        timeText.text = minutesString + ":" + secondsString;

        // The bar loses 1/300 of its width per tick on levels 1 to 5 and 1/480 on levels 6 to 10.
        if (PlayerPrefs.GetInt("LevelID") >= 1 && PlayerPrefs.GetInt("LevelID") <= 5)
        {
            fuelBar.localScale = new Vector3(fuelBar.localScale.x - 0.0033333334f, fuelBar.localScale.y, fuelBar.localScale.z);
        }

        if (PlayerPrefs.GetInt("LevelID") >= 6 && PlayerPrefs.GetInt("LevelID") <= 10)
        {
            fuelBar.localScale = new Vector3(fuelBar.localScale.x - 0.0020833334f, fuelBar.localScale.y, fuelBar.localScale.z);
        }
    }

    // Also called after a revive by time, so the count starts again from the level's time.
    public void SetLevelTime()
    {
        ResetTruckStats(PlayerPrefs.GetInt("Truck"));
        timeText.text = TruckSelection.truckFuel.ToString() + ":00";
        string[] splitStr = timeText.text.Split(':');
        minutesString = splitStr[0];
        secondsString = splitStr[1];

        // Clears any running countdown first, so a restart leaves one repeating invoke.
        CancelInvoke("Counter");
        if (!timeText.text.Contains("0:00"))
        {
            InvokeRepeating("Counter", 1f, 1f);
        }
    }

    /// <summary>
    /// Fuel serves as the starting minutes. Ids 1 to 5 give 5, and any other id gives 0, which
    /// starts at 0:00 and schedules no countdown.
    /// </summary>
    void ResetTruckStats(int truckId)
    {
        switch (truckId)
        {
            case 1:
                TruckSelection.truckFuel = 5;
                break;
            case 2:
                TruckSelection.truckFuel = 5;
                break;
            case 3:
                TruckSelection.truckFuel = 5;
                break;
            case 4:
                TruckSelection.truckFuel = 5;
                break;
            case 5:
                TruckSelection.truckFuel = 5;
                break;
            default:
                TruckSelection.truckFuel = 0;
                break;
        }
    }
}
