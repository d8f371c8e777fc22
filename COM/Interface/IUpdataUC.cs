namespace COM.Interface
{
    /// <summary>
    /// 可按当前设置刷新显示的界面
    /// </summary>
    public interface IUpdataUC
    {
        void Update();
    }
}
