namespace Exchange
{
    /// <summary>
    /// 数据交换命名空间（frmCheckInputList.cs 有 using Exchange;，未用其中类型）。
    /// </summary>
    public interface IExchange
    {
    }
}
