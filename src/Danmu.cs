/*
 * Downloads comment XML for five randomly chosen ids from a built-in list plus one fixed id. It
 * extracts short, distinct lines of text and adds the new ones to TextFile.Words. GetHtml fetches
 * each page, and the single-id GetDanmu parses it. The list version of GetDanmu merges the results
 * without duplicates. UpdateDanmu picks the ids and writes to the shared word list, and Start runs
 * it once without clearing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

internal class Danmu : UnityEngine.MonoBehaviour {
    // Start is called before the first frame update
    void Start()
    {
      UpdateDanmu(false);
    }

    static string GetHtml(string url)
    {
        HttpClient httpClient = new HttpClient(new HttpClientHandler()
        {
            Proxy = null,
            AutomaticDecompression = System.Net.DecompressionMethods.Deflate,
            AllowAutoRedirect=true
        });
        httpClient.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml");
        httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate");
        httpClient.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (Windows NT 6.2; WOW64; rv:19.0) Gecko/20100101 Firefox/19.0");
        // Blocks on Result, so the caller waits until the whole response has arrived.
        return httpClient.GetStringAsync(url).Result;
    }

    static List<string> GetDanmu(string cid)
    { 
        List<string> result =  new List<string>();
        // The base address comes from the DANMU_SERVER environment variable when it is set.
        // Closing tags and tag ends become line breaks, so for an element like <d
        // p="...">hello</d> the text hello ends up as a piece of its own.
        string[] allWords = GetHtml((Environment.GetEnvironmentVariable("DANMU_SERVER") ?? "https://comment.bilibili.com/") + cid + ".xml").Replace("</d>", Environment.NewLine).Replace("\">", Environment.NewLine).Split(Environment.NewLine.ToCharArray());
        for (int i = 2; i < allWords.Length; i++)
        {
            // Keeps pieces of 2 to 8 characters that are not element openings, contain no closing
            // i tag and were not already collected. The loop skips the first two pieces.
            if (allWords[i].Length > 1 && allWords[i].Length < 9 && !allWords[i].Contains("<d p=\"") && !allWords[i].Contains("</i>") && !result.Contains(allWords[i]))
                result.Add(allWords[i]);
        }
        return result;
    }

    static List<string> GetDanmu(List<string> cids)
    {
        List<string> result =  new List<string>();
        foreach (string cid in cids)
        {
            foreach(string d in GetDanmu(cid))
            {
                if (!result.Contains(d))
                {
                    result.Add(d);
                }   
            }
        }
        return result;
    }

    public static void UpdateDanmu(bool isClear =false,Action DoneAction=null)
    {
        List<string> cids = new List<string>()
        {
            //内置弹幕
            "183137013","172423516","1176840","92865323","166341336","5337009","152796906","25407020","30451713","78868295",
            "94198756","9931722","116963870","70251492","102777577","134092172","3140111","20746041","27566616","154970537",
            "79893358","40650165","84597412","7494002","86730550","88016124","31621681","34548366","106015992","6505773",
            "54951977","29702838","7471543","4136262","3540266","65090448","39417492","15714546","3231759","37287980",
            "170571779","134654801","13567896","1310368","89197883","90202891","4767147","113513067","6133560","109770431", 
            "146940519","65190787","9484263","9917176","64641157","19820718","85506298","12166632","119162566","50068969",
            "50068969","5627945"
        };
        List<int> randomNum = new List<int>();
        List<string> randomCid = new List<string>();
        int r = 0;
        // Keeps drawing until five distinct indices are collected, so the list must hold at least
        // five entries.
        while (r < 5)
        {
            int i = UnityEngine.Random.Range(0, cids.Count);
            if (!randomNum.Contains(i))
            {
                randomNum.Add(i);
                r++;
            }
        }
        foreach (int i in randomNum)
        {
            randomCid.Add(cids[i]);
        }
        string extraCid = "191751243";
        randomCid.Add(extraCid);
        List<string> texts = GetDanmu(randomCid);

        // Existing words are cleared only when more than 100 texts were downloaded, so a thin
        // download never empties the list.
        if (texts.Count>100&&isClear)
        {
            TextFile.Words.Clear();
        }
        print("number:"+ texts.Count);
        int added = 0;
        foreach(var item in texts)
        {
            if (!TextFile.Words.Contains(item))
            {
                // added counts only the words actually added.
                print((added++) +":"+item);
                TextFile.Words.Add(item);
            }
        }

        print("download danmu done");
        // The callback runs only after every downloaded word has been merged.
        DoneAction?.Invoke();
    }
}
