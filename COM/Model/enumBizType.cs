namespace COM.Model
{
    /// <summary>
    /// Each member names its element in EirtConfig.xml.
    /// </summary>
    public enum enumBizType
    {
        HigherTrade,
        XML_ORDRANSACT_ENTRUSTRATERULE
    }
}
