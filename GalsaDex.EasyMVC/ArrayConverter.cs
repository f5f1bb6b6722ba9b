using System;

namespace GalsaDex.EasyMVC
{
    public class ArrayConverter
    {
        /// <summary>
        /// Creates an array of the element type of arrayType, converting each value the same
        /// way the handler converts a single request parameter
        /// </summary>
        public static Array ConvertStringArray(string[] values, Type arrayType)
        {
            Type elementType = arrayType.GetElementType();
            Array array = Array.CreateInstance(elementType, values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                if (elementType == typeof(Guid))
                {
                    // A malformed value keeps the empty GUID, as a single GUID parameter does
                    try
                    {
                        array.SetValue(new Guid(values[i]), i);
                    }
                    catch (FormatException) { }
                }
                else
                {
                    // A value that does not convert keeps the element's default
                    try
                    {
                        array.SetValue(Convert.ChangeType(values[i], elementType), i);
                    }
                    catch (Exception) { }
                }
            }
            return array;
        }
    }
}
