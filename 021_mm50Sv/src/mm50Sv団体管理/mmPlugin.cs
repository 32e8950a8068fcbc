/*
 * Plugin entry that opens a modeless Form団体管理, owned by the caller's parent form and starting on
 * the parameter's 団体.
 */
using mm50simple;

namespace mm50Sv団体管理
{
    /// <summary>
    /// 団体管理のプラグイン：団体の一覧・切り替え・作成・削除
    /// </summary>
    public class mmPlugin : mmPluginBase
    {
        public override void doInit()
        {
        }

        public override void doShow(mmPluginParameter pa)
        {
            var f = new Form団体管理 { mmActive団体 = pa.団体 };
            f.Show(pa.親フォーム);
        }
    }
}
