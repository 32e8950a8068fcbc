/*
 * Plain holder of three string properties: id, logical and value.
 */
namespace mm70Plg個人経年表
{
    class WItemdef
    {
        public string id { get; set; }
        public string logical { get; set; }
        public string value { get; set; }
    }
}
