/*
 * Reads and builds URL query strings for the web player page. GetQueryParams takes the text after
 * the first '?' of Application.srcValue and passes it to ParseQueryString, and QueryString turns a
 * dictionary back into such text. GetFilename splits the same URL into the part before the query,
 * and GetDomain returns the scheme plus host.
 */
using UnityEngine;
using System.Collections.Generic;

public class QUrlUtil
{

    /// <summary>
    ///  ? 뒤의 Params Dictionary 형태로 반환
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, string> GetQueryParams()
    {
        string url = Application.srcValue;
        // A URL that is empty, null, has no '?' or ends with '?' gives an empty dictionary.
        if (url == string.Empty || url == null ||
            url.IndexOf("?") == -1 || url.IndexOf("?") == url.Length - 1)
        {
            return new Dictionary<string, string>();
        }
        url = url.Substring(url.IndexOf("?") + 1);
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic = ParseQueryString(url);
        return dic;
    }

    public static Dictionary<string, string> ParseQueryString(string query)
    {
        Dictionary<string, string> reVal = new Dictionary<string, string>();
        string[] queryParams = query.Split('&');
        for (int i = 0; i < queryParams.Length; i++)
        {
            // Pairs are split on '&', then on '='. A piece without '=' maps to an empty value:
            // "a=1&b" gives a→"1" and b→"". A duplicate key makes Add throw ArgumentException.
            string[] param = queryParams[i].Split('=');
            string key = WWW.UnEscapeURL(param[0]);
            string value = param.Length > 1 ? WWW.UnEscapeURL(param[1]) : string.Empty;
            reVal.Add(key, value);
        }

        return reVal;
    }

    /// <summary>
    /// URL String 변환?
    /// </summary>
    public static string QueryString(Dictionary<string, string> urlParams)
    {
        string reVal = string.Empty;
        bool first = true;
        foreach (KeyValuePair<string, string> pair in urlParams)
        {
            // Escaped pairs are joined with '&' in dictionary order: {a:1, b:2} gives "a=1&b=2",
            // and an empty dictionary gives "".
            reVal += (first ? string.Empty : "&") + WWW.EscapeURL(pair.Key) + "=" + WWW.EscapeURL(pair.Value);
            first = false;
        }
        return reVal;
    }

    public static string GetFilename()
    {
        string url = Application.srcValue;

        if (url.IndexOf("?") >= 0)
        {
            return url.Substring(0, url.IndexOf("?"));
        }

        return url;
    }

    public static string GetDomain()
    {
        if (Application.isEditor)
            return "http://localhost:8080";
        string url = Application.absoluteURL;
        // Keeps the scheme including "://", then the host up to the next '/'. A URL with no slash
        // after the host makes Substring throw.
        string protocol = url.Substring(0, url.IndexOf("://") + 3);
        url = url.Substring(url.IndexOf("://") + 3);
        string host = url.Substring(0, url.IndexOf("/"));
        return protocol + host;
    }

}
