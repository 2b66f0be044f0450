// Plain stand-in for the Unity binding of ZXing.Net: the non-generic BarcodeReader that Reading creates, and the decode of Unity pixels.
using UnityEngine;

namespace ZXing
{
    public class BarcodeReader : BarcodeReaderGeneric, IBarcodeReader
    {
    }

    public static class Color32Decoding
    {
        public static Result Decode(this IBarcodeReader reader, Color32[] rawColor32, int width, int height)
        {
            var rgba = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color32 c = rawColor32[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 4;
                    rgba[i] = c.r;
                    rgba[i + 1] = c.g;
                    rgba[i + 2] = c.b;
                    rgba[i + 3] = c.a;
                }
            }
            return reader.Decode(rgba, width, height, RGBLuminanceSource.BitmapFormat.RGBA32);
        }
    }
}
