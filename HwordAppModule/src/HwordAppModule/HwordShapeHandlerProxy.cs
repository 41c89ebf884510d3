namespace HwordAppModule
{
    /// <summary>
    /// 管理表格格式设置的处理对象的代理类
    /// </summary>
    public class HwordTableShapeHandlerProxy
    {
    }

    /// <summary>
    /// 管理标志的处理对象的代理类
    /// </summary>
    public class HwordFlagHandlerProxy
    {
    }
}
