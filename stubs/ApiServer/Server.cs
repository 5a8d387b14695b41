// Stand-in for the site's CMS API (Solr searches, menu, theme, weather, accounts), site header and push sender, answering from data.json.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public static class Server
    {
        public static readonly List<string> Segments = new List<string>();
        static readonly JsonSerializerOptions O = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly CompareInfo Ci = CultureInfo.InvariantCulture.CompareInfo;
        const CompareOptions Loose = CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace;
        static readonly Comparer<string> Cmp = Comparer<string>.Create((a, b) => double.TryParse(a, out var x) && double.TryParse(b, out var y) ? x.CompareTo(y) : string.CompareOrdinal(a, b));
        static readonly string[] UserFields = "Id Email FirstName LastName Address CellPhone Country State City Neighborhood ZipCode Description FacebookId IdentificationNumber Gender Reference BirthDate ProfileImagePath CreationDate HasRegistered LoginProvider TimeZoneId LanguageId".Split(' ');

        public static WebApplication Create(string[] args)
        {
            var b = WebApplication.CreateBuilder(args);
            b.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = b.Build();
            var d = JsonNode.Parse(typeof(Server).Assembly.GetManifestResourceStream("ApiServer.data.json"), new JsonNodeOptions { PropertyNameCaseInsensitive = true });
            foreach (JsonObject n in d["news"].AsArray())
            {
                n["Galleries"] ??= new JsonArray();
                n["IsPrivate"] ??= false;
                n["IsDeleted"] ??= false;
                n["Status"] ??= "PUBLISHED";
                n["MediaSizesPaths"] ??= new JsonObject(Enumerable.Range(1, 5).Select(i => KeyValuePair.Create($"Size{i}Path", (JsonNode)$"news/{n["Id"]}/{i}.jpg")));
                if (n["PrintEdition"] is JsonArray pe) n["PrintEditionId"] = new JsonArray(pe.Select(p => p["PrintEditionId"].DeepClone()).ToArray());
            }
            foreach (JsonObject n in d["nodes"].AsArray()) { n["IsPublished"] ??= true; n["IsDeleted"] ??= false; }
            var users = d["users"].AsArray();
            var tokens = new ConcurrentDictionary<string, JsonObject>();
            JsonObject Find(string email) => users.Cast<JsonObject>().FirstOrDefault(u => string.Equals((string)u["Email"], email?.Trim(), StringComparison.OrdinalIgnoreCase));
            JsonObject Bearer(HttpRequest r) => tokens.GetValueOrDefault(r.Headers.Authorization.ToString().Replace("Bearer ", "").Trim());
            JsonObject Add(string email, string password, string fb, string tz, string lang)
            {
                var u = new JsonObject { ["Id"] = users.Max(x => (int)x["Id"]) + 1, ["Email"] = email.Trim(), ["Password"] = password, ["FacebookId"] = fb, ["LoginProvider"] = fb == null ? null : "Facebook",
                    ["CreationDate"] = DateTime.Now.ToString("s"), ["HasRegistered"] = true, ["TimeZoneId"] = int.TryParse(tz, out var t) ? t : 0, ["LanguageId"] = int.TryParse(lang, out var l) ? l : 0 };
                users.Add(u);
                return u;
            }
            IResult Out(JsonObject u) => J(new JsonObject(UserFields.Select(k => KeyValuePair.Create(k, u[k]?.DeepClone()))));
            IResult Token(JsonObject u) { var t = Guid.NewGuid().ToString("N"); tokens[t] = u; return J(new { access_token = t, token_type = "bearer", expires_in = 86399 }); }
            var denied = J(new { error = "invalid_grant", error_description = "The user name or password is incorrect." }, 400);
            var unauthorized = J(new { Message = "Authorization has been denied for this request." }, 401);

            app.Use((c, next) => { c.Request.Path = Regex.Replace(c.Request.Path.Value ?? "", "/{2,}", "/"); return next(c); });
            app.UseRouting();
            app.MapGet("/api/News/GetAllSolr", (HttpRequest r) => Solr(r, d["news"]));
            app.MapGet("/api/Node/GetAllSolr", (HttpRequest r) => Solr(r, d["nodes"]));
            app.MapGet("/api/Gallery/GetAllSolr", (HttpRequest r) => Solr(r, d["galleries"]));
            app.MapGet("/api/PrintEdition/GetAllSolr", (HttpRequest r) => Solr(r, d["printEditions"]));
            app.MapGet("/api/LayoutInstance/GetSolrByNodeId", (HttpRequest r) => Solr(r, d["layouts"], "NodeId:" + r.Query["nodeid"]));
            app.MapGet("/api/Menu/GetByTypeId", (int typeId) => d["menus"].AsArray().FirstOrDefault(m => (int)m["Type"] == typeId) is JsonNode m ? J(m) : Results.NotFound());
            app.MapGet("/api/Theme/GetAllSolr", () => J(new { Data = new { Structure = d["theme"].ToJsonString(O), Id = 1, CreationDate = "2026-01-05T00:00:00" }, Pagination = (object)null }));
            app.MapGet("/api/Weather/GetCities", () => J(d["weather"].AsObject().Select(c => c.Key)));
            app.MapGet("/api/Weather/GetByCity", (string city) => J(d["weather"].AsObject().Where(c => Ci.Compare(c.Key, city?.Trim(), Loose) == 0)
                .SelectMany(c => c.Value.AsArray().Select(x => { var o = x.DeepClone(); o["City"] = c.Key; return o; }))));
            app.MapGet("/api/App/GetAppVersionRequired", (string platform) => (string)d["app"][platform ?? ""] is string v ? J(new { RequiredAppVersion = v }) : Results.NotFound());
            app.MapGet("/api/header/getHeader", () => J(new { p = d["header"], d = DateTime.Now.ToString("yyyy-MM-dd HH:mm") }));

            app.MapPost("/Token", async (HttpRequest r) =>
            {
                var f = await r.ReadFormAsync();
                var u = Find(f["username"]);
                return f["grant_type"] != "password" ? J(new { error = "unsupported_grant_type" }, 400) : u?["Password"] is JsonNode pw && (string)pw == f["password"] ? Token(u) : denied;
            });
            app.MapGet("/api/Account/UserInfo", (HttpRequest r) => Bearer(r) is JsonObject u ? Out(u) : unauthorized);
            app.MapPut("/api/User", async (HttpRequest r) =>
            {
                if (Bearer(r) is not JsonObject u) return unauthorized;
                var f = await r.ReadFormAsync();
                List<(string k, JsonNode n)> set;
                try { set = UserFields.Skip(1).Where(k => f.ContainsKey(k)).Select(k => (k, Conv(k, f[k]))).ToList(); }
                catch (FormatException e) { return Bad(e.Message); }
                lock (users)
                    foreach (var (k, n) in set.Where(x => x.n != null || !(x.k is "Email" or "HasRegistered" or "TimeZoneId" or "LanguageId"))) u[k] = n;
                return Out(u);
            });
            app.MapPost("/api/Account/Register", async (HttpRequest r) =>
            {
                var f = await r.ReadFormAsync();
                string e = f["Email"], p = f["Password"];
                var err = !Regex.IsMatch(e ?? "", @"^\s*[^@\s]+@[^@\s]+\.[^@\s]+\s*$") ? "The Email field is not a valid e-mail address."
                    : string.IsNullOrEmpty(p) ? "The Password field is required."
                    : p != f["ConfirmPassword"] ? "The password and confirmation password do not match." : null;
                lock (users)
                {
                    if (err == null && Find(e) != null) err = "USEX_001";
                    if (err != null) return Bad(err);
                    Add(e, p, null, f["TimeZoneId"], f["LanguageId"]);
                }
                return Results.Ok();
            });
            app.MapPost("/api/Account/ExternalSignIn", async (HttpRequest r) =>
            {
                var f = await r.ReadFormAsync();
                string e = f["email"], fb = f["facebookId"];
                lock (users)
                {
                    var u = Find(e);
                    if (string.IsNullOrWhiteSpace(e) || string.IsNullOrEmpty(fb) || u != null && (string)u["FacebookId"] != fb) return denied;
                    return Token(u ?? Add(e, null, fb, null, null));
                }
            });
            app.MapPost("/api/Account/ForgotPassword", async (HttpRequest r) => string.IsNullOrWhiteSpace((await r.ReadFormAsync())["email"]) ? Bad("The Email field is required.") : Results.Ok());
            app.MapPost("/api/segments", async (HttpRequest r) =>
            {
                var s = await new StreamReader(r.Body).ReadToEndAsync();
                try { if (JsonNode.Parse(s) is not JsonObject) return Results.BadRequest(); }
                catch (JsonException) { return Results.BadRequest(); }
                lock (Segments) Segments.Add(s);
                return Results.Ok();
            });
            return app;
        }

        static IResult J(object o, int code = 200) => Results.Json(o, O, statusCode: code);

        static IResult Bad(string error) => J(new { Message = "The request is invalid.", ModelState = new { Model = new[] { error } } }, 400);

        static JsonNode Conv(string k, string v) => string.IsNullOrEmpty(v) ? null
            : k is "Gender" or "TimeZoneId" or "LanguageId" ? int.Parse(v)
            : k is "BirthDate" or "CreationDate" ? (DateTime.TryParse(v, out var t) ? t : DateTime.Parse(v, CultureInfo.InvariantCulture)).ToString("s")
            : k == "HasRegistered" ? bool.Parse(v) : v;

        static IResult Solr(HttpRequest r, JsonNode coll, string q = null)
        {
            q ??= r.Query.TryGetValue("q", out var qv) ? qv.ToString() : "*:*";
            try
            {
                var m = Parse(q);
                var fq = r.Query["fq"].Select(Parse).ToList();
                var docs = coll.AsArray().Where(x => m(x) && fq.All(f => f(x))).ToList();
                var s = r.Query["sort"].ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var ids = Regex.Match(q, @"\bId:\(([^)]*)\)").Groups[1].Value.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split('^')[0]).ToList();
                // With no sort parameter, docs come in the order their Ids appear in an "Id:(...)"
                // clause of q. Docs whose Id is not listed get index -1, so they come first, in
                // data order. Solr instead sorts by relevance score, and the stripped "^" boosts
                // play no part in ordering here.
                var e = s.Length == 0 ? docs.OrderBy(x => ids.IndexOf(x["Id"]?.ToString()))
                    : s.Length > 1 && s[1] == "desc" ? docs.OrderByDescending(x => x[s[0]]?.ToString(), Cmp) : docs.OrderBy(x => x[s[0]]?.ToString(), Cmp);
                int start = int.TryParse(r.Query["start"], out var a) ? a : 0, rows = int.TryParse(r.Query["rows"], out var n) ? n : 10;
                return J(new { responseHeader = Head(0, q), response = new { numFound = docs.Count, start, docs = e.Skip(start).Take(rows) } });
            }
            catch (FormatException)
            {
                return J(new { responseHeader = Head(400, q), error = new { msg = $"org.apache.solr.search.SyntaxError: Cannot parse '{q}'", code = 400 } }, 400);
            }
        }

        static object Head(int status, string q) => new { status, QTime = 1, @params = new { q } };

        static Func<JsonNode, bool> Parse(string q)
        {
            // The query is split on " OR " first and then on " AND ", so AND always binds tighter.
            // Parentheses can only wrap one field's value: "(a:1 OR b:2) AND c:3" is cut into
            // clauses "(a:1" and "b:2) AND c:3". Solr's standard parser would treat that as a
            // grouped subquery.
            var g = q.Split(" OR ").Select(o => o.Split(" AND ").Select(Clause).ToList()).ToList();
            return x => g.Any(a => a.All(c => c(x)));
        }

        static Func<JsonNode, bool> Clause(string c)
        {
            c = c.Trim();
            int neg = c.StartsWith('-') ? 1 : 0, i = c.IndexOf(':');
            if (i <= neg) throw new FormatException();
            string f = c[neg..i], v = Regex.Replace(c[(i + 1)..], @"\^[\d.]+", "").Trim();
            if (v.StartsWith('(') && v.EndsWith(')')) v = v[1..^1].Trim();
            if (v == "") throw new FormatException();
            if (f == "*") return x => v == "*";
            var rg = Regex.Match(v, @"^\[(\S+) TO (\S+)\]$");
            string lo = rg.Groups[1].Value, hi = rg.Groups[2].Value.Replace("NOW", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"));
            var w = v.Split(new[] { ' ', '"' }, StringSplitOptions.RemoveEmptyEntries);
            Func<string, bool> t = rg.Success ? s => (lo == "*" || Cmp.Compare(s, lo) >= 0) && (hi == "*" || Cmp.Compare(s, hi) <= 0)
                : v.StartsWith('"') ? s => w.All(y => Ci.IndexOf(s, y, Loose) >= 0)
                : v.EndsWith('*') ? s => s.StartsWith(v[..^1], StringComparison.OrdinalIgnoreCase)
                : s => w.Any(y => string.Equals(s, y, StringComparison.OrdinalIgnoreCase) || (s + y) is "false0" or "true1");
            return x => (x[f] is JsonArray a ? a.Select(e => e?.ToString()) : x[f] is JsonNode n ? new[] { n.ToString() } : Array.Empty<string>()).Any(t) != (neg == 1);
        }
    }
}
