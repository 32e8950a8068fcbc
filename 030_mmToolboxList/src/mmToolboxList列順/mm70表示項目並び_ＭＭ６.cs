namespace mmToolboxList列順
{
    /// <summary>
    /// mm6.0のデータベースの検索表示項目テーブルから読み込んだ表示項目並び
    /// </summary>
    public class mm70表示項目並び_ＭＭ６ : mm70表示項目並び
    {
    }
}
