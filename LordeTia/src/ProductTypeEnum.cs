/*
 * Separates load-only products from load-and-dump products.
 */
namespace LordeTia
{
    public enum ProductTypeEnum
    {
        LOADONLY, LOADANDDUMP
    }
}
