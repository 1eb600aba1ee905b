/// <summary>
/// Writes an amount with Arabic digits in the units 京, 兆, 億 and 万, leaving out empty groups:
/// 123456789012 gives "1234億5678万9012円".
/// </summary>
public class CurrencyManager : SingletonMonoBehaviour<CurrencyManager>
{
    private static readonly long[] unitValues = { 10000000000000000, 1000000000000, 100000000, 10000, 1 };
    private static readonly string[] unitNames = { "京", "兆", "億", "万", "" };

    public string GetCurrencyIntoStringForKansuji(long gold)
    {
        string str = "";
        for (int i = 0; i < unitValues.Length; i++)
        {
            long group = gold / unitValues[i];
            gold %= unitValues[i];
            if (group > 0)
            {
                str += group + unitNames[i];
            }
        }
        return (str == "" ? "0" : str) + "円";
    }
}
