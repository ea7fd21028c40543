/// <summary>
/// One line of the tip table.
/// </summary>
public class TipInfo
{
    public int ID;
    public string TextCN;

    public TipInfo(int id, string textCN)
    {
        ID = id;
        TextCN = textCN;
    }
}
