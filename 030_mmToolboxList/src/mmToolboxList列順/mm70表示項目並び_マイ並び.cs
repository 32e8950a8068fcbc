/*
 * Entry type for the user folder; overriding isEdit to true is what lets the settings control
 * edit, rename and delete it.
 */
namespace mmToolboxList列順
{
    /// <summary>
    /// 
    /// 設定フォルダ\一覧表示\マイ表示項目
    /// 追加したアイテムを保存
    /// </summary>
    public class mm70表示項目並び_マイ並び : mm70表示項目並び
    {
        internal override bool isEdit { get =>true; }
    }
}
