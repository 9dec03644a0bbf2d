/// <summary>
/// Two plain value holders built through their constructors. One pairs a PlaygieId with a message
/// text; the other keeps a news entry's headline, icon URL, link URL and date, all as strings.
/// </summary>
public class MessageToPlaygieId
{
	// Property
	public string PlaygieId { get; set; }

	public string Message { get; set; }
	
	// Constracter

	public MessageToPlaygieId (string playgieId, string message) 
	{
		PlaygieId = playgieId;
		Message = message;
	}
}

public class InformationInfo
{
	// Property
	public string Headline { get; set; }
	
	public string IconUrl { get; set; }
	
	public string Url { get; set; }
	
	public string Date { get; set; }
	
	
	// Constracter

	public InformationInfo(string headline,string iconUrl,string url,string date)
	{
		Headline = headline;
		IconUrl = iconUrl;
		Url = url;
		Date = date;
	}
}
