namespace mm70Plg個人経年表
{
    /// <summary>
    /// 個人経過表の設定画面（Form設定経過表）の結果
    /// </summary>
    public class sk設定経過表
    {
        public bool mmSaved = false;
    }

    /// <summary>
    /// 縦軸の 1 項目の設定画面（Form設定項目）の対象と結果
    /// </summary>
    public class sk設定項目
    {
        public bool mmSaved = false;
        public sk条件 mmActive集計条件 = null;
    }
}
