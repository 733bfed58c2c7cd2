// The ids that aapt gives the resources under Resources/ (drawable is type 0x7f02, layout 0x7f03),
// for what the code reads.
namespace LordeTia.Droid
{
    public partial class Resource
    {
        public partial class Layout
        {
            // aapt resource value: 0x7F030000
            public const int Tabbar = 2130903040;

            // aapt resource value: 0x7F030001
            public const int Toolbar = 2130903041;
        }
    }
}
