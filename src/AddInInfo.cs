namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// The prefix of the add-in's command ids ("SheetWorks_v25r1.&lt;Command&gt;").
    /// </summary>
    static class AddInInfo
    {
        public const string NAMESPACE = "SheetWorks_v25r1";
    }

    /// <summary>
    /// The id of the add-in's main capsule, the same prefix.
    /// </summary>
    static class MainCapsule
    {
        public const string Id = AddInInfo.NAMESPACE;
    }
}
