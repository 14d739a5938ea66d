using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flags which of the three hotspots is near and active, shows the connect prompt, and connects the
/// flagged one.
/// </summary>
public class detectWifi : MonoBehaviour
{
    public Transform[] wifi;
    /// <summary>
    /// Must line up index by index with wifi and hold at least three entries.
    /// </summary>
    public WiFi[] waifu;
    public GameObject alert;
    public GameObject buttonsetting;
    public GameObject connected; //pop up connected
    public Text status; //Connected
    public bool kematian; //Sumur
    //Nanti clear wifi dengan masing"
    public bool wifi1, wifi2, wifi3; //Ini nanti clear waktu udh connect
    /// <summary>
    /// Blocks repeat clicks from starting more connect coroutines until the player leaves range or
    /// dies.
    /// </summary>
    public bool bisa = true; //bto nya buat connect nanti jangan klik berulang kali

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!kematian)
        {
            // Within 3 units of an active hotspot; checks go in order, so hotspot 0 wins when
            // several are near.
            if (Vector3.Distance(transform.position, wifi[0].transform.position) < 3 && waifu[0].active) // Vector untuk agr otomatis terdetect 
            {
                wifi1 = true;
                alert.SetActive(true); //pop up 
                buttonsetting.SetActive(true); //Button lu connect
            }
            else if (Vector3.Distance(transform.position, wifi[1].transform.position) < 3 && waifu[1].active)
            {
                wifi2 = true;
                alert.SetActive(true); //pop up 
                buttonsetting.SetActive(true); //Button lu connect
            }
            else if (Vector3.Distance(transform.position, wifi[2].transform.position) < 3 && waifu[2].active)
            {
                wifi3 = true;
                alert.SetActive(true); //pop up 
                buttonsetting.SetActive(true); //Button lu connect
            }
            else if (Vector3.Distance(transform.position, wifi[0].transform.position) > 3 || !waifu[0].active || Vector3.Distance(transform.position, wifi[1].transform.position) > 3 || !waifu[1].active || Vector3.Distance(transform.position, wifi[2].transform.position) > 3 || !waifu[2].active)
            {
                for (int i = 0; i < waifu.Length; i++)
                {
                    waifu[i].connected = false;
                }
                wifi1 = false; wifi2 = false; wifi3 = false;
                alert.SetActive(false);
                buttonsetting.SetActive(false);
                status.text = "Disconnected";
                bisa = true;
            }
        }
        else if (kematian)
        {
            for (int i = 0; i < waifu.Length; i++)
            {
                waifu[i].connected = false;
            }
            // While kematian is set, everything stays disconnected every frame.
            wifi1 = false; wifi2 = false; wifi3 = false; bisa = true;
            alert.SetActive(false);
            buttonsetting.SetActive(false);
            status.text = "Disconnected";
        }
    }

    public void ConnectWifi() //Buat connect; masukin button harus ini
    {
        if (bisa)
        {
            bisa = false;
            StartCoroutine(connecting());
        }
    }

    IEnumerator connecting()
    {
        yield return new WaitForSeconds(0.3f);
        connected.SetActive(true);
        // Only the first flagged hotspot connects, matching the order of the range checks.
        if(wifi1) //jika dia deket wifi1,2,3 
        {
            waifu[0].connected = true;
        }
        else if(wifi2)
        {
            waifu[1].connected = true;
        }
        else if(wifi3)
        {
            waifu[2].connected = true;
        }
        status.text = "Connected";
        // The popup stays up 1.2 s after connecting.
        yield return new WaitForSeconds(1.2f);
        connected.SetActive(false);
    }
}
