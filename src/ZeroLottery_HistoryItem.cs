/*
 * Holds Image and Text references for one row: icon, name, time, code, code avatar and code name.
 */
using UnityEngine;
using UnityEngine.UI;
public class ZeroLottery_HistoryItem : MonoBehaviour
{
    public Image Icon;

    public Text Name;

    public Text Time;

    public Text Code;

    public Image CodeAvatar;

    public Text CodeName;
}
