/*
 * Two list item button actions: ClickLottery as zero, UpLotteryProb as one.
 */
using UnityEngine;

namespace UIFrame.ZeroLottery.UI.Logic
{
    public enum ListItemBtnClickType
    {
        ClickLottery,
        UpLotteryProb
    }

}
