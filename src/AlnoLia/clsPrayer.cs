using System;

namespace AlnoLia
{
    /// <summary>
    /// One prayer. A prayer file is this object written by BinaryFormatter.
    /// </summary>
    [Serializable]
    public class clsPrayer
    {
        public string author;
        public string content;
        public string tags;
        public string answers;
    }// clsPrayer
}
