using UnityEngine;
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Game constants, read by Init from StreamingAssets/Config/Config.json: each key sets the static
/// field of the same name.
/// </summary>
public class Config
{
    public static int AccelAudio;           // 引擎声
    public static int TransformAudio;       // 变身音效
    public static int SpeedLowAudio;        // 撞车减速音效
    public static int ImpactAudio;          // 撞击音效
    public static int TransFx;              // 变身特效
    public static float[] EndLessSheJi;     // 无尽模式射击: [3] 撞怪减少的射击时间
    public static float[] SlowMotion;       // 慢镜头: [0] timeScale, [1] 持续秒数
    public static int MisMaxSpeed;          // 导弹比玩家多出的速度
    public static int MisAcSpeed;
    public static int MisTurnSpeed;
    public static ObjectType CarTagNPC;
    public static float PursueStopLen;      // 追击NPC停止的距离
    public static float BlockDisMin;        // NPC开始拦截的距离
    public static float StraightDriftBL;    // 直道漂移距离比例
    public static string RongHeJson;        // 配件融合的选项

    public static void Init()
    {
        string path = Application.streamingAssetsPath + "/Config/Config.json";
        if (!File.Exists(path))
        {
            Debug.LogError("can not find config file: " + path);
            return;
        }
        JObject data = JObject.Parse(File.ReadAllText(path));
        foreach (JProperty property in data.Properties())
        {
            FieldInfo field = typeof(Config).GetField(property.Name, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
            {
                Debug.LogWarning("unknown config key: " + property.Name);
                continue;
            }
            // A string field may hold a JSON value written in place, such as the RongHe list.
            if (field.FieldType == typeof(string) && property.Value.Type != JTokenType.String)
            {
                field.SetValue(null, property.Value.ToString(Formatting.None));
            }
            else
            {
                field.SetValue(null, property.Value.ToObject(field.FieldType));
            }
        }
    }
}
