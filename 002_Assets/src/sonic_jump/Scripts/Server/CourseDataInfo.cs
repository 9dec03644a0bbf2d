using System;

public class CourseDataInfo //1.1.1 追加
{
	///<value> ID </value>
	public int	Id			{ get; set; }
	///<value> バージョン番号 </value>
	public int	Version		{ get; set; }
	///<value> ダウンロード用ファイル名 </value>
	public string Name		{ get; set; }

	///<summary>
	///マスターデータ用のデータを生成します
	///</summary>
	public CourseDataInfo( 	
		int 		id, 
		int 		version, 			
		string		name )
	{		
		this.Id			= id;
		this.Version	= version;		
		this.Name		= name;
	}
}
