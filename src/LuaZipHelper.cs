/*
 * Passes bytes through UnZipOneFile unchanged, and ZipFile returns false.
 */
using UnityEngine;
public class LuaZipHelper
{
    public static bool ZipFile(string fileToZip, string zipedFile)
    {
        return false;
    }

    public static byte[] UnZipOneFile(byte[] input)
    {
		return input;
    }
}
