using EasyExcel;

// Row classes of the config tables (Resources/Config2/<class name>.json), one per sheet; each is
// keyed by Id.
namespace EasyExcelGenerated
{
    /// <summary>关卡题目: Type 1 常识, 2 看图, 3 成语, 4 听歌识曲.</summary>
    public class LevelConfig : EERowData
    {
        public int Id;
        public int Type;
        /// <summary>题目文字; for songs the lyric lines separated by commas.</summary>
        public string Describe;
        /// <summary>Sprite name in the TJ (picture) or CY (idiom) atlas.</summary>
        public string image;
        public bool isImage;
        /// <summary>1 name the song, 2 complete the lyrics.</summary>
        public int MusicType;
        public string Question_A;
        public string Question_b;
        /// <summary>The text of the right button.</summary>
        public string Yes;

        public override int GetKey() { return Id; }
    }

    /// <summary>提现格子宝箱.</summary>
    public class CashGeziConfig : EERowData
    {
        public int Id;
        public float AddNum;
        public float Amount;
        public float CashNum;

        public override int GetKey() { return Id; }
    }

    /// <summary>招财宠物.</summary>
    public class PetConfig : EERowData
    {
        public int Id;
        public string Name;
        public string Icon;
        public string Min;
        public string Max;
        public int PassLevel;
        public float Min_Money;
        public float Max_Money;

        public override int GetKey() { return Id; }
    }

    /// <summary>每日领取进度.</summary>
    public class GetFillConfig : EERowData
    {
        public int Id;
        public int UnlockLevel;
        public float AddFill;

        public override int GetKey() { return Id; }
    }

    /// <summary>压岁钱.</summary>
    public class YaSuiConfig : EERowData
    {
        public int Id;
        public float MoneyNum;
        /// <summary>Progress one ad adds, 0-1.</summary>
        public float AddFill;
        public float ManeyTimes;
        public int ManyFillTimes;

        public override int GetKey() { return Id; }
    }

    /// <summary>红包进度: five rows per cash-out stage, keyed from 0.</summary>
    public class HBProgress : EERowData
    {
        public int Id;
        public int linesId;
        public float lines;
        public float targetProgress;
        public float vdMinPro;
        public float vdMaxPro;
        public float passMinPro;
        public float passMaxPro;
        public int passMinCoin;
        public int passMaxCoin;

        public override int GetKey() { return Id; }
    }
}
