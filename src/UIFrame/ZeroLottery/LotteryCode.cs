/*
 * Issues numeric lottery codes that are unique across every code issued before, including earlier
 * sessions. Each issued code is appended to List_HadCode and saved under LocalKey straight away;
 * the constructor loads that list first.
 */
using BayatGames.SaveGamePro;
using System.Collections.Generic;
using UnityEngine;
namespace UIFrame.ZeroLottery
{
    public class LotteryCode:ILottteryCode
    {
        /// <summary>
        /// 已经存在的抽奖码值
        /// </summary>
        public List<string> List_HadCode { get; set; }

        /// <summary>
        /// Save key for the list of every issued code.
        /// </summary>
        public static string LocalKey { get; private set; } = "GAME_UIFRAME_LOTTERYCODE_LOCALKEY";
        public LotteryCode()
        {
            LoadLotterCodeLocalData();
        }
        /// <summary>
        /// 获得一个抽奖Code
        /// </summary>
        /// <param name="codeChars">抽奖码长度</param>
        /// <returns></returns>
        public string GetNewCode(int codeChars)
        {
            string code = null;
            for (int i = 0; i < codeChars; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so each step appends
                // one digit 0 to 9; codeChars 8 gives an eight-character string, and leading zeros
                // are kept.
                code += Random.Range(0, 10);
            }

            //如果已经存在这个码，就重新生成
            if (List_HadCode.Contains(code))
            {
                code = null;
                // Retries until an unused code appears; the recursive call records and saves the
                // code it returns.
                code = GetNewCode(codeChars);
            }
            else if(!List_HadCode.Contains(code))
            {
                // Every issued code is kept forever, so the list grows with each code.
                List_HadCode.Add(code);
                SaveLotteryCodeLocalData();
            }
            return code;
        }

        /// <summary>
        /// 获取本地抽奖码数据
        /// </summary>
        public void LoadLotterCodeLocalData()
        {
            List_HadCode = SaveGame.Load<List<string>>(LocalKey);
            if (List_HadCode == null)
            {
                List_HadCode = new List<string>();
            }

            // Saving right after loading writes an empty list on the first run.
            SaveLotteryCodeLocalData();
        }

        /// <summary>
        /// 保存本地抽奖码数据
        /// </summary>
        public void SaveLotteryCodeLocalData()
        {
            SaveGame.Save(LocalKey, List_HadCode);
        }
    }
}
