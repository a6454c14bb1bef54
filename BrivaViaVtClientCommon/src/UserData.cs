/*
 * Loads and saves a user name and password as XML by running XmlSerializer over this same class.
 * Reading tries the per-user application-data file first and falls back to the copy under Program
 * Files. Saving writes only to the per-user file, and only when the name or password differs from
 * what that file holds.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BrivaVia.Vt.Client.Common
{
  public class UserData
  {
    private const string UserDataRelativePath = "\\BrivaVia\\Valideratext\\UserData.xml";

    public static string CommonUserDataPath => Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + UserDataRelativePath;

    public static string CurrentUserDataPath => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + UserDataRelativePath;

    public string ErrorMessage { get; set; }

    public string Password { get; set; }

    public string UserName { get; set; }

    public static UserData GetUserData()
    {
      var userData = ReadXmlFile();
      // A read error also lands here, since the error object has no UserName. If the common file
      // is then missing, null is returned and the error is lost.
      if (userData == null || string.IsNullOrEmpty(userData.UserName))
      {
        userData = ReadXmlFile(true);
      }
      return userData;
    }

    public static UserData ReadXmlFile(bool commonUserData = false)
    {
      UserData userData = null;
      var userDataPath = commonUserData ? CommonUserDataPath : CurrentUserDataPath;
      // A missing file gives null, not an error object.
      if (File.Exists(userDataPath))
      {
        try
        {
          using (var reader = new StreamReader(userDataPath))
          using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
          {
            var serializer = new XmlSerializer(typeof(UserData));
            userData = (UserData)serializer.Deserialize(xmlReader);
          }
        }
        catch (Exception exception)
        {
          // XmlSerializer wraps parse errors in an outer exception, so the inner message is used
          // when there is one.
          return new UserData()
          {
            ErrorMessage = "Fel i filen: " + (exception.InnerException ?? exception).Message
          };
        }
      }
      return userData;
    }

    public static bool SaveUserData(UserData updatedUserData)
    {
      // Empty strings become null so they compare equal to values that were never written.
      if (updatedUserData.UserName == string.Empty)
      {
        updatedUserData.UserName = null;
      }
      if (updatedUserData.Password == string.Empty)
      {
        updatedUserData.Password = null;
      }
      // The comparison uses the per-user file only, not the common fallback.
      var userData = ReadXmlFile() ?? new UserData();
      var changed = false;
      if (updatedUserData.UserName != userData.UserName)
      {
        changed = true;
      }
      else if (updatedUserData.Password != userData.Password)
      {
        changed = true;
      }
      // False means either nothing changed or the write failed.
      return changed && WriteXmlFile(updatedUserData);
    }

    private static bool WriteXmlFile(UserData userData)
    {
      var path = CurrentUserDataPath;
      var directoryName = Path.GetDirectoryName(path);
      try
      {
        if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
        {
          Directory.CreateDirectory(directoryName);
        }
        using (var writer = new StreamWriter(path))
        {
          var serializer = new XmlSerializer(typeof(UserData));
          serializer.Serialize(writer, userData);
        }
      }
      catch
      {
        return false;
      }
      return true;
    }
  }
}
