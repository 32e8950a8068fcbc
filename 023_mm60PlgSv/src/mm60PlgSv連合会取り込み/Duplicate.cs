namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// 新規と重複を見分ける項目（Properties.Settings.SettingMode）
    /// </summary>
    public enum Duplicate
    {
        /// <summary>団体の個人識別キー</summary>
        Default,
        /// <summary>個人番号</summary>
        KojinNo,
        /// <summary>個人情報（氏名カナ・生年月日・性別）</summary>
        KojinInfo,
    }
}
