// Stand-in for the game's HTTP game server: it echoes a request back in the reply shape the client parses where the
// client's reply fields are the request's own, and refuses every other command; no game rules.
//
// What the client (src/NetPlayManager.cs) sends and expects:
// - URL: Global.GameURL_Mobile / AuthURL_Mobile ("http://HOST:7777/raiders/game.aspx" or ".../auth.aspx") + "?cmd=NAME".
//   Any path is accepted here. SendData (GET) may also carry the request fields in the query string.
// - POST body: WWWForm, application/x-www-form-urlencoded, one field per public field of the REQ_* object, named as the
//   field (the user id is "userid"), values as C# ToString() (bools as "True"/"False"); fields marked [QCrypt] travel
//   instead inside "ahcd" (URL-escaped base64 of "name=value&name=value"), and "code" is an MD5 of the [QHash] fields.
// - Reply: toPacking needs the body to start with '{'. Any reply that has an "ERRCODE" key, whatever its value, is a
//   failure (failed(ERRCODE, ERRMSG)); otherwise LitJson maps the object onto RES_* by exact (case-sensitive) field name
//   and skips unknown keys. So success replies carry NO "ERRCODE" key, and errors travel with HTTP 200 (a non-2xx status
//   would reach the client as a transport error instead). Request fields are lower case and the reply fields the client
//   reads capitalised (index / RES_EQUIPPARTS.Index), so the echo carries each lower-case field under both names.
// - Echoed: the commands the client sends whose success handler reads no reply field, or only fields the request carries
//   (Echoed below). Every other command's reply holds what only a server with game rules knows (money, items, the start's
//   tickets and drops), and an echo would leave the client with wrong money or stop its handler, so it gets an ERRCODE
//   reply, which the client's own error path shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

static class Program
{
    // Not one of the codes the client's failure handlers single out (99, 102, 103, 113, 163, 723, 724, 909, 910, 1000,
    // 5007), so QUseNetworkHelper.res_fail just shows ERRMSG, and res_fail_Money the table's message 400
    // ("The server refused the request. [400]").
    const int RefusedError = 400;

    // EQUIPPARTS: Index is the request's index. EVENTCHECK, MISSIONCHECK_V31, LEAVE: the handler reads no reply field.
    static readonly HashSet<string> Echoed = new(StringComparer.Ordinal) { "EQUIPPARTS", "EVENTCHECK", "MISSIONCHECK_V31", "LEAVE" };

    static readonly JsonWriterOptions WriterOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    static int Main(string[] args)
    {
        int port = 7777;
        if (args.Length > 0 && (!int.TryParse(args[0], out port) || port < 1 || port > 65535))
        {
            Console.Error.WriteLine("usage: GameServer [PORT]   (default 7777)");
            return 2;
        }
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        try { listener.Start(); }
        catch (HttpListenerException e) { Console.Error.WriteLine($"cannot listen on 127.0.0.1:{port}: {e.Message}"); return 1; }

        using var stop = new CancellationTokenSource();
        void OnSignal(PosixSignalContext c) { c.Cancel = true; stop.Cancel(); }
        using var sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, OnSignal);
        using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, OnSignal);

        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                try { var ctx = await listener.GetContextAsync(); _ = Task.Run(() => Handle(ctx)); }
                catch (Exception) when (stop.IsCancellationRequested || !listener.IsListening) { return; }
            }
        });
        Console.WriteLine($"GameServer pid {Environment.ProcessId}");
        Console.WriteLine($"listening on http://127.0.0.1:{port}/");
        stop.Token.WaitHandle.WaitOne();
        listener.Close();
        Console.WriteLine("stopped");
        return 0;
    }

    static void Handle(HttpListenerContext ctx)
    {
        var req = ctx.Request;
        try
        {
            var fields = new Dictionary<string, string>();   // keeps the order the fields came in
            string raw = req.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            if (q >= 0) AddPairs(fields, raw[(q + 1)..]);
            string type = req.ContentType ?? "";
            if (req.HasEntityBody && (type.Length == 0 || type.Contains("x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase)))
                using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) AddPairs(fields, reader.ReadToEnd());
            if (fields.TryGetValue("ahcd", out var ahcd)) AddCrypted(fields, ahcd);

            string? cmd = Find(fields, "cmd"), user = Find(fields, "userid");
            string? missing = cmd == null && user == null ? "cmd and userid" : cmd == null ? "cmd" : user == null ? "userid" : null;
            string? error = missing != null ? $"missing {missing}"
                : Echoed.Contains(cmd!) ? null : $"The server refused the request: {cmd} needs game rules this stand-in does not keep.";

            var body = new MemoryStream();
            using (var w = new Utf8JsonWriter(body, WriterOptions))
            {
                w.WriteStartObject();
                if (error != null)
                {
                    w.WriteNumber("ERRCODE", RefusedError);
                    w.WriteString("ERRMSG", error);
                }
                else
                {
                    foreach (var (name, value) in fields)
                    {
                        if (name == "ERRCODE" || name == "ERRMSG") continue;
                        WriteValue(w, name, value);
                        string upper = char.ToUpperInvariant(name[0]) + name[1..];
                        if (upper != name && !fields.ContainsKey(upper)) WriteValue(w, upper, value);
                    }
                }
                w.WriteEndObject();
            }
            var res = ctx.Response;
            res.StatusCode = 200;
            res.ContentType = "application/json; charset=utf-8";
            res.ContentLength64 = body.Length;
            res.OutputStream.Write(body.GetBuffer(), 0, (int)body.Length);
            res.Close();
            Console.WriteLine($"{DateTime.UtcNow:yyyy-MM-ddTHH:mm:ss.fffZ} {req.HttpMethod} {raw} cmd={cmd ?? "-"} userid={user ?? "-"} -> " +
                (error == null ? $"ok, {fields.Count} fields echoed" : $"ERRCODE {RefusedError} ({(missing != null ? "missing " + missing : "refused")})"));
        }
        catch (Exception e)
        {
            Console.WriteLine($"{DateTime.UtcNow:yyyy-MM-ddTHH:mm:ss.fffZ} {req.HttpMethod} {req.RawUrl} -> failed: {e.Message}");
            try { ctx.Response.Abort(); } catch (Exception) { }
        }
    }

    // "a=1&b=x+y%21": '+' is a space and %XX an escaped byte, as WWWForm / WWW.EscapeURL write them. Later wins.
    static void AddPairs(Dictionary<string, string> fields, string text)
    {
        foreach (var part in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            string name = WebUtility.UrlDecode(eq < 0 ? part : part[..eq]);
            if (name.Length > 0) fields[name] = eq < 0 ? "" : WebUtility.UrlDecode(part[(eq + 1)..]);
        }
    }

    // ahcd = WWW.EscapeURL(base64(UTF-8 "name=value&name=value")), values not escaped inside. Adds the fields it carries.
    static void AddCrypted(Dictionary<string, string> fields, string ahcd)
    {
        string text;
        try { text = Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(ahcd))); }
        catch (FormatException) { return; }
        foreach (var part in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            if (eq > 0) fields.TryAdd(part[..eq], part[(eq + 1)..]);
        }
    }

    static string? Find(Dictionary<string, string> fields, string name)
    {
        foreach (var (key, value) in fields)
            if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase) && value.Trim().Length > 0) return value;
        return null;
    }

    // Numbers as JSON numbers only when they read back as the same text ("007" stays a string), C# bool text
    // ("True"/"False") as JSON booleans (LitJson will not put a string into a bool field), anything else as a string.
    static void WriteValue(Utf8JsonWriter w, string name, string value)
    {
        var inv = CultureInfo.InvariantCulture;
        if (long.TryParse(value, NumberStyles.AllowLeadingSign, inv, out long l) && l.ToString(inv) == value)
            w.WriteNumber(name, l);
        else if (double.TryParse(value, NumberStyles.Float, inv, out double d) && double.IsFinite(d) && d.ToString("R", inv) == value)
            w.WriteNumber(name, d);
        else if (value is "True" or "False" or "true" or "false")
            w.WriteBoolean(name, value[0] is 'T' or 't');
        else
            w.WriteString(name, value);
    }
}
