/*
 * Finds and caches the directory used for saved data. On the first GetPathString call, init picks
 * a base folder (on iOS, the app data path minus its last two segments; elsewhere
 * persistentDataPath). getSaveDirectoryPath then reuses the path stored in that base's init.txt,
 * or creates base/Data and records it there.
 */
using UnityEngine;
using System.IO; // ファイルを扱うのに必要

//フォルダPathの解析と、それによるRootPathの決定
public static class RootPath {
	public static bool isInit = false;
	public static string sPath = string.Empty;
	//最初の呼びだし時の実行
	public static string GetApplicationDataPath()
	{
		//　プラットフォームがiOSだったら
		if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			// 　/var/mobile/Applications/12345678-ABCD-EFGH-IJKL-MNOPQRSTUVWXYZ/10MATH.app/Data
			// to　/var/mobile/Applications/12345678-ABCD-EFGH-IJKL-MNOPQRSTUVWXYZ
			var split = Application.dataPath.Split ('/');
			string backPath = "";
			// Joins every segment except the last two, with no trailing slash. For example,
			// "/a/b/App.app/Data" splits into 5 parts, keeping indices 0 to 2, giving "/a/b".
			for(int i = 0; i < split.Length - 2;i++){
				if(i != split.Length-3){
					backPath += split[i] + "/";
				}else{
					backPath += split[i];
				}
			}
			string saveDataPath = getSaveDirectoryPath (backPath);
			return "" + saveDataPath;
		} 
		else
		{
			string saveDataPath = getSaveDirectoryPath(Application.persistentDataPath);
			return saveDataPath;
		}
	}
	public static void init(){
		sPath = GetApplicationDataPath();
		isInit = true;
	}
	public static string GetPathString(){
		// The path is worked out, and the disk touched, only once; later calls return the cached
		// sPath.
		if(!isInit)init();
		return sPath;
	}
	//基本path(上の結果から得られる)からファイル名を解析して
	//それぞれのパスから決定する。
	static string getSaveDirectoryPath(string setPath) {
		string writePath = setPath + "/Data";
		string FileName = setPath + "/init.txt"; // 書き込むファイル。

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			FileName = "" + setPath + "/init.txt";
		}

		//まず、ファイルの有無によって、どのパスかを探る。
		if(System.IO.File.Exists(FileName)){
			System.IO.FileInfo fi = new System.IO.FileInfo( FileName );
			System.IO.StreamReader sr = new System.IO.StreamReader( fi.OpenRead());
			string pathHeadder = sr.ReadLine();
			sr.Close();
			// Only the file's first line is used as the path.
			writePath = pathHeadder; //検出された場合、読み込んだパスとする。
		}else{
			//ファイルがない場合、フォルダを作成し、新規パスを作成する			
			if(!System.IO.Directory.Exists(writePath)) {
				//指定されたパスがなければ作ります。
				System.IO.Directory.CreateDirectory(writePath);
			}
			//そして作ったPathをファイルに保存する。
			System.IO.FileInfo fi = new System.IO.FileInfo( FileName );
			// The file does not exist on this branch, so appending creates it holding just the
			// path.
			System.IO.StreamWriter sw = fi.AppendText();
			
			// ファイルに書き込む
			sw.Write(writePath);
			
			// 書き込みを完了し、内容をクリアにする
			sw.Flush();
			
			// ファイルを閉じる
			sw.Close();
		}
		return writePath;
	}
}
