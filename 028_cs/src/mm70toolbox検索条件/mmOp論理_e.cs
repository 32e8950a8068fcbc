/*
 * Lists the two logical combiners, And and Or, as serializable data-contract enum members.
 */
using mm70toolbox項目条件;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace mm70toolbox検索条件
{
    [DataContract(Namespace = "multimarker")]

    public enum mmOp論理_e
    {
        [EnumMember]
        mmOpAnd,
        [EnumMember]
        mmOpOr
    }



}
