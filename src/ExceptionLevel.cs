/*
 * Severity levels passed with spectrum_exception, from Warning (0) up to Fatal_Error (2).
 */
namespace Spectrum
{
    public enum ExceptionLevel
    {
        Warning = 0,
        Minor_Error = 1,
        Fatal_Error = 2
    }
}
