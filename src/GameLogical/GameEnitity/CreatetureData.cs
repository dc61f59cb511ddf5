namespace GameLogical.GameEnitity
{
    /// <summary>
    /// What every creature's data holds: the id its render object is named by.
    /// </summary>
    public class CreatetureData
    {
        public string id;
    }
}
