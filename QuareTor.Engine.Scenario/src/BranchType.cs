namespace QuareTor.Engine.Scenario
{
    /// <summary>
    /// Branch Type
    /// </summary>
    public enum BranchType
    {
        /// <summary>
        /// jump title
        /// </summary>
        Play,
        /// <summary>
        /// jump scenario
        /// </summary>
        Jump,
        /// <summary>
        /// call scenario
        /// </summary>
        Call,
        /// <summary>
        /// link scenario
        /// </summary>
        Link,
        /// <summary>
        /// jump chapter (time search)
        /// </summary>
        JumpChapter,
        /// <summary>
        /// SetButtonPage
        /// </summary>
        SetButtonPage,

        /// <summary>
        /// Members take implicit values from zero, so SK_Play is 6; adding a member above it
        /// renumbers any stored or persisted values after that point.
        /// </summary>
        SK_Play,
    }
}
