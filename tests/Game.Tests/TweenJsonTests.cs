using LitJson;
using Xunit;

public class TweenJsonTests
{
    [Fact]
    public void ServerListParsesAsNoticePanelReadsIt()
    {
        string t = "{\"t\":\"测试请连接港服\",\"err\":0,\"rec\":1,\"ls\":[{\"id\":1,\"name\":\"内网服务器\",\"state\":1,\"ip\":\"192.168.0.86\",\"msg\":\"\"},{\"id\":12,\"name\":\"成员乙_私服\",\"state\":2,\"ip\":\"192.168.0.84\",\"msg\":\"维护时间：09：00-12：00\"}]}";
        JsonData data = JsonMapper.ToObject(t);
        Assert.Equal(0, int.Parse(data["err"].ToString()));
        Assert.Equal("测试请连接港服", data["t"].ToString());
        Assert.Equal(1, int.Parse(data["rec"].ToString()));
        JsonData list = JsonMapper.ToObject(data["ls"].ToJson());
        Assert.Equal(2, list.Count);
        Assert.Equal(12, int.Parse(list[1]["id"].ToJson()));
        Assert.Equal("成员乙_私服", list[1]["name"].ToString());
        Assert.Equal(2, int.Parse(list[1]["state"].ToString()));
        Assert.Equal("192.168.0.84", list[1]["ip"].ToString());
        Assert.Equal("", list[0]["msg"].ToString());
    }
}
