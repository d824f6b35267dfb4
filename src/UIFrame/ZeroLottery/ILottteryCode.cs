/*
 * Holds a list of existing codes, makes a new code of a given character count, and loads or saves
 * local data.
 */
using System.Collections.Generic;

namespace UIFrame.ZeroLottery
{
    public interface ILottteryCode
    {
        List<string> List_HadCode { get; set; }
        /// <summary>
        /// 获取新的中奖码
        /// </summary>
        /// <returns></returns>
        string GetNewCode(int codeChars);

        void LoadLotterCodeLocalData();

        void SaveLotteryCodeLocalData();
    }
}
