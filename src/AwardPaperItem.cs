/*
 * Creates and shows an eight-digit prize code, or shows one that was saved earlier. Init draws a
 * code that appears in none of the four code lists on PlayerInfo, writes it to the num label, and
 * saves it through GameData under the phone-type and label-type strings currently held by
 * PopupPanel. Init1 instead picks one saved list by its phone-type and label-type strings and
 * shows the entry at a given index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AwardPaperItem : MonoBehaviour
{
    public Text num;
    private List<string> list;
    void Start()
    {

    }

    void Update()
    {

    }

    public void Init()
    {
        // Digits are joined as text, so leading zeros stay: a draw of 0,4,7,1,… gives "0471…".
        string numAward = GetNewCode(8);
        num.text = numAward.ToString();
        
        //华为、苹果
        string phoneType = UIManager.Instance.GetBase<PopupPanel>().paperlabrl;
        string labelType = UIManager.Instance.GetBase<PopupPanel>().paperType;

        GameData.Instance.SaveAwadPaper(phoneType, labelType, numAward);

        Debug.Log("phoneType  " + phoneType + "labelType " + labelType);
    }


    /// <summary>
    /// Each loop step appends one random digit from 0 to 9 to the string, and concatenation turns
    /// the starting null into text. If the finished code is already in any of the four saved lists,
    /// the method calls itself for a new draw. The returned code therefore matches none of them.
    /// </summary>
    public string GetNewCode(int codeChars)
    {
        string numAward = null;

        for (int a = 0; a < codeChars; a++)
        {
            numAward += UnityEngine.Random.Range(0, 10);
        }

        if (GameData.Instance.PlayerInfo.huaWeiSign.Contains(numAward)||GameData.Instance.PlayerInfo.huaWeiTurn.Contains(numAward)||GameData.Instance.PlayerInfo.iphoneSign.Contains(numAward)||GameData.Instance.PlayerInfo.iphoneTurn.Contains(numAward))
        {
            numAward = null;
            numAward=GetNewCode(codeChars);
        }


        return numAward;
    }

    /// <summary>
    /// If the two strings match none of the four branches, list keeps whatever it held before this
    /// call.
    /// </summary>
    public void Init1(string labelType, string phoneType, int num1)
    {
        //添加类型
        if (phoneType == "华为")
        {
            if (labelType == "转盘")
            {
                Debug.Log("111");
                list = GameData.Instance.PlayerInfo.huaWeiTurn;

            }
            else if (labelType == "签到")
            {
                Debug.Log("222");
                list = GameData.Instance.PlayerInfo.huaWeiSign;
            }

        }
        else if (phoneType == "苹果")
        {
            if (labelType == "转盘")
            {
                Debug.Log("333");

                list = GameData.Instance.PlayerInfo.iphoneTurn;
            }
            else if (labelType == "签到")
            {
                Debug.Log("444");

                list = GameData.Instance.PlayerInfo.iphoneSign;
            }
        }

        // num1 has to be a valid index into the list chosen above.
        num.text = list[num1];
  

    }


}
