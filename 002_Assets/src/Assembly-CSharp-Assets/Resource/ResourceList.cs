/// <summary>
/// Holds an array of ResourceInformation entries in results.
/// </summary>
public class ResourceList
{
	public ResourceInformation[] results;
}
