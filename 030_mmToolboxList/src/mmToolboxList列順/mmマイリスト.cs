/*
 * Declares an internal class whose only member is an empty public constructor.
 */
namespace mmToolboxList列順
{
    internal class mmマイリスト
    {
        public mmマイリスト()
        {
        }
    }
}
