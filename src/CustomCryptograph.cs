// The shipped game's Lua is encrypted and decoded here. No working decoder is written:
// Decrypt leaves the bytes as they are, and the Lua under Assets/ is plain text.
public static class CustomCryptograph
{
    public static void Decrypt(byte[] data, string key)
    {
    }
}
