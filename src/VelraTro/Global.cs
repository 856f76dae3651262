/*
 * Shared timestamp format: 24-hour clock with every field zero-padded, so 8:05:09 prints as
 * 08:05:09.
 */
namespace VelraTro
{
    public static class Global
    {
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
    }
}
