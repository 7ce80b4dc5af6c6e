namespace Framework.ES
{
    /// <summary>Marks an object that SystemRoot hands to the engines accepting its types.</summary>
    public interface IComponent
    {
    }
}
