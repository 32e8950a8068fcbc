namespace mmToolboxList列順
{
    /// <summary>
    /// 標準の表示項目並び
    /// アプリケーションフォルダの 設定\一覧表示\表示項目 にあるXMLファイル
    /// </summary>
    public class mm70表示項目並び_標準 : mm70表示項目並び
    {
    }
}
