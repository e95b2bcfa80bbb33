/*
 * Reads account credentials from an account.xml file beside the game data through a WWW request.
 * It copies the id, pw and usn attributes of the first accounts/account element into accountInfo,
 * and sets ready only when all three are read. Callers run Load as a coroutine and then poll
 * ready.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class AccountLoader : MonoBehaviour {

    [HideInInspector]
    public bool ready = false;

    [HideInInspector]
    public AccountInfo accountInfo;

    void Start()
    {
    }

    public IEnumerator Load()
    {
        var fileName = GetAccountFileName();
        WWW www = new WWW(fileName);
        yield return www;
        XmlDocument xmlDoc = new XmlDocument();
        
        // A missing element or attribute, malformed XML or a non-numeric usn throws here, so the
        // message is logged and ready stays false.
        try
        {
            xmlDoc.LoadXml(www.text);
            accountInfo = new AccountInfo();
            accountInfo.id = xmlDoc.SelectSingleNode("accounts/account").Attributes["id"].Value;
            accountInfo.pw = xmlDoc.SelectSingleNode("accounts/account").Attributes["pw"].Value;
            accountInfo.usn = System.Convert.ToInt64(xmlDoc.SelectSingleNode("accounts/account").Attributes["usn"].Value);
            this.ready = true;
        }
        catch (System.Exception e )
        {
            Debug.Log(e.Message);
        }
    }

    string GetAccountFileName()
    {
        string accountFile = Application.dataPath + "/account.xml";
        if (accountFile.IndexOf("file:///") == -1)
            accountFile = ("file:///" + accountFile);
            
        return accountFile;
    }

    public class AccountInfo
    {
        public string id; //계정명
        public string pw; //비밀번호
        public long   usn; //계정번호
    }
}
