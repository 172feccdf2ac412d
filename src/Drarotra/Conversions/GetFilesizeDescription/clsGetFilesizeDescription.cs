/*
 * Turns a byte count into a short text using binary 1024 steps, choosing the largest unit the size
 * reaches.
 */
namespace Drarotra.Conversions.GetFilesizeDescription
{
    public static class  clsGetFilesizeDescription
    {
        public static string getFilesizeDesc(double sizeInBytes)
        {
            string retVal = string.Empty;

            double tempVal = 0.0;
            string units = string.Empty;

            // 1024d makes the product a double; as int, the four factors would overflow.
            if (sizeInBytes >= 1024d * 1024 * 1024 * 1024)
            {
                tempVal = sizeInBytes / (1024d * 1024 * 1024 * 1024);
                units = "Tb";
            }
            else if (sizeInBytes >= 1024 * 1024 * 1024)
            {
                tempVal = sizeInBytes / (1024 * 1024 * 1024);
                units = "Gb";
            }
            else if (sizeInBytes >= 1024 * 1024)
            {
                tempVal = sizeInBytes / (1024 * 1024);
                units = "Mb";
            }
            else if (sizeInBytes >= 1024)
            {
                tempVal = sizeInBytes / 1024;
                units = "Kb";
            }
            else
            {
                tempVal = sizeInBytes;
                units = "bytes";
            }
            if (units != "bytes")
            {
                // N3 gives three decimals with the culture's group separator, so in an English
                // culture 1536 bytes becomes "1.500 Kb".
                retVal = tempVal.ToString("N3") + " " + units;
            }
            else
            {
                // Sizes below 1024 keep default formatting, so 512 becomes "512 bytes".
                retVal = tempVal.ToString() + " " + units;
            }
            return retVal;
        } // end getFilesizeDesc(...)
    } // end of class clsGetFilesizeDescription
} // end of namespace
