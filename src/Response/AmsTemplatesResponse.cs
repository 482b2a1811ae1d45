namespace RenneVik.PushMessage.Response;

/// <summary>
/// AmsTemplates返回类
/// </summary>
public class AmsTemplatesResponse
{
    /// <summary>Id</summary>
    public long Id { get; set; }

    /// <summary>消息模板Code </summary>
    public string Code { get; set; }

    /// <summary>消息模板名称</summary>
    public string Name { get; set; }

    /// <summary>消息模板备注</summary>
    public string Notes { get; set; }

    /// <summary>消息类型  </summary>
    public int Type { get; set; }

    /// <summary>消息标题</summary>
    public string Title { get; set; }

    /// <summary>消息体</summary>
    public string Body { get; set; }

    /// <summary>消息离线时间</summary>
    public int Ttl { get; set; }

    /// <summary>消息点击事件 </summary>
    public int ClickEvent { get; set; }

    /// <summary>点击事件参数 </summary>
    public string EventArgs { get; set; }

    /// <summary>是否启用消息模板，0：不启用，1：启用</summary>
    public string IsEnable { get; set; }

    /// <summary>创建人</summary>
    public long CreateBy { get; set; }

    /// <summary>修改者</summary>
    public long ModifyBy { get; set; }

    /// <summary>创建时间</summary>
    public DateTime CreateTime { get; set; }

    /// <summary>修改时间</summary>
    public DateTime ModifyTime { get; set; }
}

/// <summary>
/// AmsTemplates列表项返回类
/// </summary>
public class AmsTemplatesItemResponse : AmsTemplatesResponse;
