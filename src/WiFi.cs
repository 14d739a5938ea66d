using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hotspot that alternates between active and dead phases of random length, with a signal strength
/// of 1 to 4 that changes on its own random timer.
/// </summary>
public class WiFi : MonoBehaviour
{
    public float baseDownloadSpeed; //bandwidth

    public float minTimeToLife; //Aktif
    public float maxTimeToLife; //minTime to life dan maxTime to life digunakan untuk menentukan aktif berapa lama
    public float minResetTime; //Dead
    public float maxResetTime; //minRestTime dan maxResetTime digunakan untuk menentukan mati berapa lama
    public float minSignalTime; //Signal
    public float maxSignalTime; // Signal sedang atau kecil
    public float timeCounter;
    public int signalStrength;
    public bool active;
    public float currentActiveTime;
    public float currentDeadTime;
    public TextMesh timeTextCounter; //DI sudut
    public GameObject[] wifiIcons;
    public Image sinyalnya; //Wifi di UI
    public bool connected;
    private GameManager gameManager;
    private GameObject player;
    public Sprite[] sinyal;
    // Use this for initialization
    void Start()
    {
        sinyal = Resources.LoadAll<Sprite>("Signal");
        gameManager = FindObjectOfType<GameManager>();
        timeCounter = 0;
        currentActiveTime = Random.Range(minTimeToLife, maxTimeToLife); //random wifi berapa lama hidup dar minTimetolife sampai max
        currentDeadTime = Random.Range(minResetTime, maxResetTime); // random wifi nanti mati berapa detik nya
        // Random.Range with ints excludes the upper bound, so strength is 1 to 4; it also indexes
        // sinyal, which needs at least five sprites.
        signalStrength = Random.Range(1, 5); //Random kekuatan sinyal nya bervariasi
        for (int x = 0; x < wifiIcons.Length; x++)
        {
            // Icon x shows when x <= strength, so strength 2 shows icons 0, 1 and 2, always at
            // least two icons.
            wifiIcons[x].SetActive(x <= signalStrength); //Ngehhidupin si ikon wifi ini sesuai dengan kekuatanya
        }
        player = GameObject.FindGameObjectWithTag("Player");
        changeColor();
        // Runs for the object's lifetime; the signal keeps changing even outside GAMEPLAY because
        // WaitForSeconds still counts scaled time.
        StartCoroutine(signalChange());
    }

    // Update is called once per frame
    void Update()
    {
        // Timers, spinning and countdown freeze in any state but GAMEPLAY.
        if (gameManager.state.Equals(GameState.GAMEPLAY))
        {
            transform.Rotate(0, 30 * Time.deltaTime, 0);
            timeCounter += Time.deltaTime;
            if (active) //Wi-Fi aktif
            {
                // Shows remaining time as minutes:seconds; hours are passed but skipped by the
                // format, so 75 s left reads 01:15.
                System.TimeSpan t = System.TimeSpan.FromSeconds(currentActiveTime - timeCounter);
                timeTextCounter.text = string.Format("{1:D2}:{2:D2}",
                        t.Hours,
                        t.Minutes,
                        t.Seconds);
                // timeCounter resets to 0 on each switch, so it always measures time spent in the
                // current phase only.
                if (timeCounter > currentActiveTime)
                {
                    timeCounter = 0;
                    active = false;
                    // The next active duration is drawn now so it is ready when the dead phase
                    // ends.
                    currentActiveTime = Random.Range(minTimeToLife, maxTimeToLife);
                    changeColor();
                }
            }
            else //kalo mati nih Wifi nya
            {
                System.TimeSpan t = System.TimeSpan.FromSeconds(currentDeadTime - timeCounter);
                timeTextCounter.text = string.Format("{1:D2}:{2:D2}",
                        t.Hours,
                        t.Minutes,
                        t.Seconds);
                if (timeCounter > currentDeadTime)
                {
                    timeCounter = 0;
                    active = true;
                    currentDeadTime = Random.Range(minResetTime, maxResetTime);
                    changeColor();
                }
            }
            // Faces the text away from the player so the TextMesh reads correctly from the
            // player's side.
            timeTextCounter.transform.rotation = Quaternion.LookRotation(timeTextCounter.transform.position - player.transform.position); //nanti wifi selalu ngehadap player mulu
        }

    }

    /// <summary>
    /// The signal sprite only updates if the hotspot was already connected when the player enters
    /// the trigger.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (connected)
        {
            if (active)
            {
                if (gameManager.state.Equals(GameState.GAMEPLAY))
                {
                    if (other.CompareTag("Player"))
                    {
                        //nanti sinyalnya di ganti
                        sinyalnya.GetComponent<Image>().overrideSprite = sinyal[signalStrength];
                    }
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (connected)
        {
            if (active)
            {
                if (gameManager.state.Equals(GameState.GAMEPLAY))
                {
                    if (other.CompareTag("Player"))
                    {
                        // Speed scales by strength / 5, so strength 4 with base 10 gives 8 units
                        // per second.
                        gameManager.downloadCounter += baseDownloadSpeed * signalStrength / 5f * Time.deltaTime;
                    }
                }
            }
        }
    }

    private void changeColor()
    {
        for (int x = 0; x < wifiIcons.Length; x++) //dar 4 wifi ini akan ganti warnanya
        {
            // Red while dead, green while active; must be called after each change of active.
            wifiIcons[x].GetComponent<MeshRenderer>().material.color = (!active) ?  Color.red : Color.green; //warna hijau dan merah
            timeTextCounter.GetComponent<MeshRenderer>().material.color = (!active) ? Color.red : Color.green; //Pusat wifinya nih yang di ganti warnanya

        }
    }

    IEnumerator signalChange()
    {
        while (true)
        {
            // Picks a new random wait on every loop, so signal changes are irregular.
            yield return new WaitForSeconds(Random.Range(minSignalTime, maxSignalTime));
            signalStrength = Random.Range(1, 5);
            for (int x = 0; x < wifiIcons.Length; x++)
            {
                wifiIcons[x].SetActive(x <= signalStrength);
            }
            //nanti sinyalnya di ganti
            if (connected && active)
            {
                sinyalnya.GetComponent<Image>().overrideSprite = sinyal[signalStrength];
            }
        }
    }
}
