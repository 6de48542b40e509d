/*
 * Enumerates two language codes, Ko and En; Ko is the default value, zero.
 */
namespace CommonLibrary.Enums
{
    public enum LanguageCode
    {
        Ko,
        En
    }
}
