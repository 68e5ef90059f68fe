using UnityEngine;
using System;
using System.IO;

public static class QuickAcessUtils
{
    /// <summary>
    /// Makes sure the folder exists; with delete it is emptied first. Returns whether it was
    /// already there.
    /// </summary>
    public static bool CheckDirectory(string path, bool delete)
    {
        bool exists = Directory.Exists(path);
        if (exists && delete)
        {
            Directory.Delete(path, true);
        }
        Directory.CreateDirectory(path);
        return exists;
    }

    /// <summary>
    /// Copies the files and folders under from into to, overwriting files. False when from is
    /// missing or the copy fails.
    /// </summary>
    public static bool CopyDirectory(string from, string to)
    {
        try
        {
            if (!Directory.Exists(from))
            {
                return false;
            }
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            }
            foreach (var dir in Directory.GetDirectories(from))
            {
                if (!CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir))))
                {
                    return false;
                }
            }
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return false;
        }
    }
}
