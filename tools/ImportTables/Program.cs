// Import step for the balance tables. Rebuilds Resources/GameData/QGameDataContainer.prefab from the readable sources
// Resources/GameData/Tables/<GAME_DATA_TYPE name>.csv: each is encrypted with QSecurityUtil (key from
// Resources/GameData/QSecurityData.prefab) and stored with the game's own CheckCryptDataCount, SetGameData and
// SignDataUpdateDate. Then the container is read back, every slot decrypted and parsed with QGameDataTable as the game
// does, and the row count of each table checked against its CSV.
// Run from the repository root: dotnet run --project tools/ImportTables [-- <Resources folder>]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;

static class Program
{
    const string ContainerPath = "GameData/QGameDataContainer";

    static int Main(string[] args)
    {
        string resources = Path.GetFullPath(args.Length > 0 ? args[0] : "Resources");
        Environment.SetEnvironmentVariable("GAME_RESOURCES", resources);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int errors = 0;
        Engine.LogMessage += (type, text) =>
        {
            Console.WriteLine(type + ": " + text);
            if (type == LogType.Error || type == LogType.Exception) errors++;
        };

        QSecurityUtil security = QSecurityUtil.Get;
        if (security == null || security.m_key.Length != 8)
        {
            Console.Error.WriteLine("GameData/QSecurityData with an 8-character m_key is missing under " + resources);
            return 1;
        }

        // Build the container the way its editor-side fillers were meant to: one encrypted CSV per table type.
        QGameDataMgr container = new GameObject("QGameDataContainer").AddComponent<QGameDataMgr>();
        container.CheckCryptDataCount();
        var sources = new Dictionary<GAME_DATA_TYPE, string>();
        for (GAME_DATA_TYPE type = GAME_DATA_TYPE.eNone + 1; type < GAME_DATA_TYPE.eMax; type++)
        {
            string file = Path.Combine(resources, "GameData", "Tables", type + ".csv");
            if (!File.Exists(file))
            {
                Console.Error.WriteLine("missing table source " + file);
                errors++;
                continue;
            }
            sources[type] = File.ReadAllText(file);
            container.SetGameData(type, security.Encrypt(sources[type]));
        }
        container.SignDataUpdateDate();
        File.WriteAllText(Path.Combine(resources, ContainerPath + ".prefab"), PrefabJson(container));

        // Read the written prefab back and parse every table as QGameDataMgr.Init does.
        byte[][] slots = ReadSlots(resources);
        foreach (var source in sources)
        {
            byte[] data = slots[(int)source.Key];
            if (data == null || data.Length == 0)
            {
                Console.Error.WriteLine(source.Key + ": empty slot");
                errors++;
                continue;
            }
            var table = new QGameDataTable(source.Key, security.Decrypt(data));
            int expected = source.Value.Split('\n').Skip(1).Count(line => line.Trim().Length > 0);
            Console.WriteLine(string.Format("{0}: {1} rows", source.Key, table.GetCount()));
            if (table.GetCount() != expected)
            {
                Console.Error.WriteLine(string.Format("{0}: {1} of {2} rows parsed", source.Key, table.GetCount(), expected));
                errors++;
            }
        }
        Console.WriteLine(errors == 0 ? "container written: " + ContainerPath : errors + " error(s)");
        return errors == 0 ? 0 : 1;
    }

    /// <summary>The prefab in the JSON form Resources.Load reads: one object with the QGameDataMgr component.</summary>
    static string PrefabJson(QGameDataMgr container)
    {
        var stream = new MemoryStream();
        using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
        {
            w.WriteStartObject();
            w.WriteString("name", "QGameDataContainer");
            w.WriteStartArray("components");
            w.WriteStartObject();
            w.WriteString("type", "QGameDataMgr");
            w.WriteStartObject("fields");
            w.WriteString("m_lastUpdateDate", container.m_lastUpdateDate);
            w.WriteStartArray("m_cryptData");
            foreach (QDataByteArray slot in container.m_cryptData)
            {
                if (slot == null || !slot.IsSafe()) { w.WriteNullValue(); continue; }
                w.WriteStartObject();
                w.WriteBase64String("m_data", slot.GetData());
                w.WriteEndObject();
            }
            w.WriteEndArray();
            w.WriteEndObject();
            w.WriteEndObject();
            w.WriteEndArray();
            w.WriteEndObject();
        }
        return Encoding.UTF8.GetString(stream.ToArray()) + "\n";
    }

    /// <summary>
    /// The slots as the game will see them: through Resources.Load when Game's own QGameDataMgr is on the prefab,
    /// otherwise (while the tool compiles the loader itself) straight from the prefab's JSON.
    /// </summary>
    static byte[][] ReadSlots(string resources)
    {
        if (typeof(QGameDataMgr).Assembly == typeof(Engine).Assembly)
        {
            var loaded = (GameObject)Resources.Load(ContainerPath);
            return loaded.GetComponent<QGameDataMgr>().m_cryptData.Select(s => s == null ? null : s.GetData()).ToArray();
        }
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(resources, ContainerPath + ".prefab"))))
        {
            JsonElement slots = doc.RootElement.GetProperty("components")[0].GetProperty("fields").GetProperty("m_cryptData");
            return slots.EnumerateArray()
                .Select(s => s.ValueKind == JsonValueKind.Null ? null : s.GetProperty("m_data").GetBytesFromBase64())
                .ToArray();
        }
    }
}
