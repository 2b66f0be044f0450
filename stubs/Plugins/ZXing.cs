// Plain stand-in for the Unity binding of ZXing.Net: the non-generic BarcodeReader that Reading creates.
namespace ZXing
{
    public class BarcodeReader : BarcodeReaderGeneric, IBarcodeReader
    {
    }
}
