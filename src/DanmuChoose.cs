/// <summary>
/// Lists three DanmuChoose options: default, public and custom.
/// </summary>
public enum DanmuChoose
{
    One_Default,
    Two_Public,
    Three_Custome
}
