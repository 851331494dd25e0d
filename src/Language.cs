/*
 * Looks texts up by key, giving the English entry at index 0 or the Chinese one at index 1
 * according to the stored language preference.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts: Chinese when the "YUYANNAGE" preference is "ZH", English otherwise.
/// </summary>
public static class Language
{
    private static readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]>
    {
        { "ZHENGZAILIAN", new[] { "Connecting...", "正在连接..." } },
        { "CHENGGONG", new[] { "Connected", "连接成功" } },
        { "RENMAN", new[] { "The room is full", "房间已满" } },
        { "Score", new[] { "Score: ", "得分：" } },
        { "Succeed", new[] { "Succeed", "胜利" } },
        { "Defeated", new[] { "Defeated", "失败" } },
        { "JIANGLIJINBI1", new[] { "First: ", "第一名：" } },
        { "JIANGLIJINBI2", new[] { "Second: ", "第二名：" } },
        { "JIANGLIJINBI3", new[] { "Third: ", "第三名：" } },
    };

    public static string Get(string key)
    {
        // An unknown key throws KeyNotFoundException; the match is exact, so "zh" or no stored
        // preference gives English.
        return texts[key][PlayerPrefs.GetString("YUYANNAGE").Equals("ZH") ? 1 : 0];
    }
}
