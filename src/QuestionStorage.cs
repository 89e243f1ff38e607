/*
 * Persists question progress and downloaded question rows as JSON lists under
 * Application.persistentDataPath. Every call reads or writes the whole file again, so nothing is
 * cached in memory. Progress lives in a single file keyed by Index. Downloaded rows live in one
 * file per block of 25.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LitJson;

public class QuestionStorage {

	static string QuestionDataFile = "QuestionData.json";
	static string DownloadFileBase = "QuestionDownload_";

	static string GetPath(string Name){
		return Path.Combine(Application.persistentDataPath, Name);
	}

	static List<T> ReadList<T>(string Name){
		string path = GetPath(Name);
		if(!File.Exists(path)){
			// A missing file gives null, which GetQuestionData and GetQuestionDownloadRow turn
			// into a null row.
			return null;
		}
		return JsonMapper.ToObject<List<T>>(File.ReadAllText(path));
	}

	static void WriteList<T>(string Name, List<T> List){
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(GetPath(Name), JsonMapper.ToJson(List));
	}

	public static void SavaQuestionData(QuestionData Data){
		List<QuestionData> list = ReadList<QuestionData>(QuestionDataFile) ?? new List<QuestionData>();
		// Drops any earlier entry with the same Index, so each question keeps at most one saved
		// entry and the latest save wins.
		list.RemoveAll(item => item.Index == Data.Index);
		list.Add(Data);
		WriteList(QuestionDataFile, list);
	}

	public static QuestionData GetQuestionData(int Index){
		List<QuestionData> list = ReadList<QuestionData>(QuestionDataFile);
		return list == null ? null : list.Find(item => item.Index == Index);
	}

	public static void SavaDownQuestionData(int FileIndex, List<QuestionDownload> List){
		WriteList(DownloadFileBase + FileIndex.ToString(), List);
	}

	public static bool CheckExistFile(int FileIndex){
		return File.Exists(GetPath(DownloadFileBase + FileIndex.ToString()));
	}

	// Downloaded rows are kept in blocks of 25, as the question files are.
	public static QuestionDownload GetQuestionDownloadRow(int Index){
		// Index 26 gives (26-1)/25 = 1, which is file QuestionDownload_1; index 25 gives block 0.
		List<QuestionDownload> list = ReadList<QuestionDownload>(DownloadFileBase + ((Index-1)/25).ToString());
		return list == null ? null : list.Find(item => item.Index == Index);
	}
}
