/*
 * Enumerates four term kinds with fixed integer codes zero to three.
 */
namespace com.mivenia.query.core
{
    public enum BegriffsTyp // BERU B_TYP
    {
        Schlagwort = 0,
        Kategorie = 1,
        Ort = 2,
        Person = 3
    }
}
