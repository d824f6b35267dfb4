/*
 * Sign-in contract: start or restart it, check whether a given kind has ended, read order, skip or
 * month progress, and sign in for a past date. Skip lookup also outputs unsigned indexes, and
 * month lookup also outputs today.
 */
using System.Collections.Generic;
using System;

namespace Tool.Utils.Sign
{
    /// <summary>
    /// 签到接口
    /// </summary>
    public interface ISignIn
    {
        bool IsLoop { get; set; }
        int OrderDistance { get; set; }

        bool IsEndSignIn(SignInType type);
        
        void StartSignIn();

        void ReStartSignIn();

        SignInfo GetSignInfo_order();

        SignInfo GetSignInfo_Skip(out List<int> noSignIndex);

        Dictionary<int, bool> GetSignInfo_Month(out int today);

        void Retroactive(DateTime dateTime);
    }
}
