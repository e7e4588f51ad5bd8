/*
 * Kinds numbered 0 to 13; from 1 to 8 each Rechts member is odd and its Links counterpart is the
 * next even number, for example EOWRechts 3 and EOWLinks 4.
 */
namespace ZusiFahrpultLib
{
    public enum WeichenBauart
    {
        Undefiniert = 0,
        HandweicheRechts = 1,
        HandweicheLinks = 2,
        EOWRechts = 3,
        EOWLinks = 4,
        HandDKWRechts = 5,
        HandDKWLinks = 6,
        EOWDKWRechts = 7,
        EOWDKWLinks = 8,
        HandGleissperre = 9,
        EOWGleissperre = 10,
        HET = 11,
        UT = 12,
        ZLB = 13,
    }
}
