namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// 設定ファイルテーブルの[状態]のうち、[次へ]を止めるもの
    /// （1:取り込み済み、2:横並び済み、4:ファイル削除 は clsFunc.StatusBit と同じ）
    /// </summary>
    public static class makeDataStatus
    {
        /// <summary>未取り込み</summary>
        public const int NO_DATABASE = 0;
        /// <summary>エラーのある行を除いて取り込んだ（clsCsvSaveThread の状態 5）</summary>
        public const int PARTIAL_PROCESS = 5;
        /// <summary>年度が異なる（この取り込みでは書き込まない）</summary>
        public const int DIFFERENCE_YEAR = 6;
        /// <summary>回答が異なる（この取り込みでは書き込まない）</summary>
        public const int DIFFERENCE_ANSWER = 7;
    }
}
