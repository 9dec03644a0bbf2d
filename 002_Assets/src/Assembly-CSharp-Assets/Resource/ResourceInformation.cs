/// <summary>
/// Record of one resource: its name, URI and integer version.
/// </summary>
public class ResourceInformation
{
	public string name;
	public string uri;
	public int version;
}
