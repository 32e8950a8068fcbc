namespace mm60dbConvert
{
    /// <summary>
    /// データベースの変更（スキーマ）レベル
    /// </summary>
    public static class mmUtils
    {
        /// <summary>schema フォルダの 団体.sql・共通.sql が作るデータベースのレベル（620 以上は拡張済み）</summary>
        public const int 現在の変更レベル = 620;

        /// <summary>データベースの変更レベル：団体のテーブルは団体管理が schema フォルダの .sql で作るので、その版</summary>
        public static int mmGetDb変更レベル()
        {
            return 現在の変更レベル;
        }
    }
}
