using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Xml;


/// <summary>
/// Static file helpers for build steps and plain-text records; every method works on absolute or
/// working-directory-relative paths.
/// </summary>
public class Function
{
	//删除目录里的所有文件、文件夹删除
	public static void DeleteFolder(string dir)
	{
		// Only the contents of dir are removed; dir itself stays. Subfolders are emptied
		// depth-first before Directory.Delete, which without the recursive flag throws on a
		// non-empty folder, so a subfolder that keeps an svn entry stays.
		foreach (string d in Directory.GetFileSystemEntries(dir))
		{
			if (File.Exists(d))
			{
				// An entry whose own name contains "svn" is kept; the entries after it are still
				// removed.
				if (Path.GetFileName(d).Contains("svn"))
				{
					continue;
				}
				FileInfo fi = new FileInfo(d);
				// The attribute flags print as names, for example "ReadOnly, Archive". File.Delete
				// throws on read-only files, so the attribute is reset first.
				if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
				{
					fi.Attributes = FileAttributes.Normal;
				}
				File.Delete(d);
			}
			else
			{
				if (Path.GetFileName(d).Contains("svn"))
				{
					continue;
				}
				DirectoryInfo d1 = new DirectoryInfo(d);
				if (d1.GetFileSystemInfos().Length != 0)
				{
					DeleteFolder(d1.FullName);
				}
				if (d1.GetFileSystemInfos().Length == 0)
				{
					Directory.Delete(d);
				}
			}
		}
		
	}
	/// <summary>
	/// 删除单个文件（去除只读属性）
	/// </summary>
	public static void DeleteFile(string fileNameDir)
	{
        Debug.Log(fileNameDir);
		// A missing file is skipped without error; only an existing one is unlocked and deleted.
		if (File.Exists(fileNameDir))
		{
            Debug.Log("DeleteFile");
			FileInfo file = new FileInfo(fileNameDir);
			if (file.Attributes.ToString().IndexOf("ReadOnly") != -1)
			{
				file.Attributes = FileAttributes.Normal;
			}
			File.Delete(fileNameDir);
		}

	}
	/// <summary>
	/// Children are visited before their parent is tested, so nested ".svn" folders go first. Each
	/// match is removed with all of its contents.
	/// </summary>
	public static void FindAllSVNFolder(string path)
	{
		string[] dirs = System.IO.Directory.GetDirectories(path);
		foreach (string pathChildren in dirs)
		{
			FindAllSVNFolder(pathChildren);

			if (pathChildren.EndsWith(".svn"))
			{
				DirectoryInfo d1 = new DirectoryInfo(pathChildren);
				d1.Attributes = FileAttributes.Normal;
				Directory.Delete(pathChildren, true);
                Debug.Log(pathChildren);
			}
		}
	}
    /// <summary> 
    /// 复制文件夹
    /// </summary> 
    public static void CopyDirectory(string sourcePath, string destinationPath)
    {
     
        DirectoryInfo info = new DirectoryInfo(sourcePath);
        // CreateDirectory does nothing if the folder exists, but File.Copy without overwrite
        // throws when a destination file is already there.
        Directory.CreateDirectory(destinationPath);
        foreach (System.IO.FileSystemInfo fsi in info.GetFileSystemInfos())
        {
            String destName = Path.Combine(destinationPath, fsi.Name);
            if (fsi is System.IO.FileInfo) //如果是文件，复制文件
                File.Copy(fsi.FullName, destName);
            else  //如果是文件夹，新建文件夹，递归
            {
                Directory.CreateDirectory(destName);
                CopyDirectory(fsi.FullName, destName);
            }
        }
    }
    public static void CopyFile(string sourcePath, string destinationPath)
    {
        // A missing source is skipped silently; an existing destination file makes File.Copy
        // throw.
        if (File.Exists(sourcePath))
        {
            File.Copy(sourcePath, destinationPath);
           
            
        }
    }

    /// <summary>
    /// 更新xml文件
    /// </summary>
    /// <param name="xmlPath"></param>
    /// <param name="searchName"></param>
    /// <param name="changeValue"></param>
    public static void UpdateXML(string xmlPath, string searchName, string changeValue)
    {
        if (File.Exists(xmlPath))
        {
            //构建类的对象
            XmlDocument XmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            XmlDoc.XmlResolver = null;
            //加载 xml文档
            XmlDoc.Load(xmlPath);
            // Every meta-data element with a matching android:name gets the new value, not just
            // the first. The file is saved even when nothing matched.
            XmlElement xmlInData;
            //遍历所有的Node节点（item-Node节点）
            foreach (XmlElement _xmlData in XmlDoc.GetElementsByTagName("meta-data"))
            {
                //搜索包含当前属性的 Node,为数据源的name赋值。
                if (_xmlData.GetAttribute("android:name") == searchName)
                {
                    xmlInData = _xmlData;
                    xmlInData.SetAttribute("android:value", changeValue);
                }
            }
            //保存数据
            XmlDoc.Save(xmlPath);
            
        }
    }

    public static ArrayList LoadFile(string path, string name)
    {
        //使用流的形式读取  
        StreamReader sr = null;
        try
        {
            // Any failure to open returns null, while an empty file returns an empty list. Callers
            // can tell the two apart.
            sr = File.OpenText(path + "//" + name);
        }
        catch (Exception)
        {
            //path不存在就返回null  
            return null;
        }
        string line;
        ArrayList arrlist = new ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            //添加到  arraylist 中  
            arrlist.Add(line);
        }
        //关闭流  
        sr.Close();
        sr.Dispose();
        //返回list  
        return arrlist;
    }
    /// <summary>
    /// 创建文件 输出成txt
    /// </summary>
    /// <param name="path"></param>
    /// <param name="name"></param>
    /// <param name="info"></param>
    public static void CreateFile(string path, string name, string info)
    {
        //文件流信息  
        StreamWriter sw;
        // An existing file gets the text appended as a new line; otherwise the file is created.
        // The parent folder must already exist.
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            //如果此文件不存在则创建  
            sw = t.CreateText();
        }
        else
        {
            //如果此文件存在则打开  
            sw = t.AppendText();
        }
        //以行的形式写入信息  
        sw.WriteLine(info);
        //关闭流  
        sw.Close();
        //销毁流  
        sw.Dispose();
    }
}
