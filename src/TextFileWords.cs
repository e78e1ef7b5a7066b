/// <summary>
/// The built-in words, flying until a danmu download adds more.
/// </summary>
public partial class TextFile
{
    static TextFile()
    {
        Words.AddRange(new[]
        {
            "前方高能", "哈哈哈哈", "233333", "awsl", "打卡", "来了来了", "弹幕护体", "好耶",
            "爷青回", "泪目", "太强了", "妙啊", "名场面", "下次一定", "绝了", "前排围观",
            "高能预警", "完结撒花", "一键三连", "空降成功"
        });
    }
}
