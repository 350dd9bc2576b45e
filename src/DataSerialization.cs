/*
 * Saves, loads and deletes objects as BinaryFormatter files under Application.persistentDataPath,
 * joining the file name to that folder with a slash.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class DataSerialization
{
  public static void Save(string fileName, object obj)
  {
    BinaryFormatter bf = new BinaryFormatter();
    // File.Create truncates any existing file, so a null object leaves an empty file behind.
    FileStream file = File.Create(FilePath(fileName));
    if(obj != null)
    {
      bf.Serialize(file, obj);
    }
    file.Close();
  }

  public static T Load<T>(string fileName)
  {
    if (IsFileExists(fileName))
    {
      BinaryFormatter bf = new BinaryFormatter();
      using FileStream file = File.Open(FilePath(fileName), FileMode.Open);

      T data = (T)bf.Deserialize(file);
      file.Close();

      return data;
    }
    else
    {
      // When the file is missing, nothing is read and the result of converting null to T is
      // returned.
      return (T)Convert.ChangeType(null, typeof(T));
    }
  }

  public static void Delete(string fileName)
  {
    if (IsFileExists(fileName))
    {
      BinaryFormatter bf = new BinaryFormatter();
      using FileStream file = File.Open(FilePath(fileName), FileMode.Open);

      // The whole file is read through the formatter before it is deleted.
      bf.Deserialize(file);

      file.Close();
      File.Delete(FilePath(fileName));
    }
  }

  public static bool IsFileExists(string fileName)
  {
    return File.Exists(Application.persistentDataPath + "/" + fileName);
  }

  public static string FilePath (string fileName)
  {
    return Application.persistentDataPath + "/" + fileName;
  }
}
