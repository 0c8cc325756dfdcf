/*
 * Two 32-bit unsigned fields, 8 bytes, laid out like the Win32 LASTINPUTINFO structure.
 */
namespace SeldeTro;

internal struct LASTINPUTINFO
{
    public uint cbSize;
    public uint dwTime;
}
