// A stand-in for the messaging platform's API server, written for this library's calls only.
// It serves the paths of ../shared/API.md under /cgi-bin/ from a corp's data loaded from a JSON
// file (default: corp.json beside this file) and keeps every change in memory.
using System.Text.Json.Nodes;

var dataFile = args.FirstOrDefault(a => a.EndsWith(".json")) ?? Path.Combine(AppContext.BaseDirectory, "corp.json");
var corp = JsonNode.Parse(File.ReadAllText(dataFile))!.AsObject();
var tokens = new HashSet<string>();
var media = new Dictionary<string, byte[]>();
var messages = new Dictionary<int, string>
{
    [40001] = "invalid credential", [40013] = "invalid corpid", [40014] = "invalid access_token",
    [41001] = "access_token missing", [40007] = "invalid media_id", [40068] = "invalid tagid",
    [60003] = "department not found", [60111] = "userid not found", [40058] = "invalid parameter",
};
JsonArray List(string name) => corp[name] as JsonArray ?? (JsonArray)(corp[name] = new JsonArray());
var (departments, members, externals, chats) = (List("departments"), List("members"), List("external_contacts"), List("group_chats"));
var (behavior, tags, corpTags, ways) = (List("behavior"), List("tags"), List("corp_tags"), List("contact_ways"));

var app = WebApplication.CreateBuilder(args.Where(a => !a.EndsWith(".json")).ToArray()).Build();
app.Map("/cgi-bin/{**path}", async (HttpContext ctx, string path) =>
{
    var request = ctx.Request;
    var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["media"] : null;
    var upload = new MemoryStream();
    await (file?.CopyToAsync(upload) ?? Task.CompletedTask);
    var text = await new StreamReader(request.Body).ReadToEndAsync();
    object reply;
    lock (corp)
    {
        try
        {
            var body = text == "" ? new JsonObject() : JsonNode.Parse(text)!.AsObject();
            reply = Handle(path, key => request.Query[key].FirstOrDefault(), body, file == null ? null : upload.ToArray(), $"{request.Scheme}://{request.Host}/cgi-bin/");
        }
        catch (Exception)
        {
            reply = Err(40058);
        }
    }
    return reply is byte[] bytes ? Results.Bytes(bytes) : Results.Text(((JsonNode)reply).ToJsonString(), "application/json");
});
app.Run();

JsonObject Ok(JsonObject? reply = null)
{
    reply ??= new JsonObject();
    reply["errcode"] = 0;
    reply["errmsg"] = "ok";
    return reply;
}

JsonObject Err(int code) => new() { ["errcode"] = code, ["errmsg"] = messages[code] };

string NewId() => Guid.NewGuid().ToString("N");

long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

JsonArray Array<T>(IEnumerable<T> items) => new(items.Select(i => i is JsonNode n ? n.DeepClone() : JsonValue.Create(i)).ToArray());

JsonObject Pick(JsonNode node, params string[] keys) =>
    new(keys.Where(k => node[k] != null).Select(k => KeyValuePair.Create<string, JsonNode?>(k, node[k]!.DeepClone())));

List<T> Values<T>(JsonNode? array) => (array as JsonArray ?? new JsonArray()).Select(v => v!.GetValue<T>()).ToList();

JsonNode? Find(JsonArray array, string key, JsonNode? value) => array.FirstOrDefault(n => JsonNode.DeepEquals(n![key], value));

List<JsonNode> CorpTags() => corpTags.SelectMany(g => g!["tag"]!.AsArray()).ToList()!;

void Toggle(JsonArray array, JsonNode value, bool add)
{
    array.Remove(array.FirstOrDefault(n => JsonNode.DeepEquals(n, value)));
    if (add)
    {
        array.Add(value.DeepClone());
    }
}

// The department asked for and every department below it.
List<int> Below(int id)
{
    var ids = new List<int> { id };
    for (var i = 0; i < ids.Count; i++)
    {
        ids.AddRange(departments.Where(d => (int)d!["parentid"]! == ids[i]).Select(d => (int)d!["id"]!));
    }
    return ids;
}

IEnumerable<JsonNode> MembersOf(List<int> ids) => members.Where(m => Values<int>(m!["department"]).Any(ids.Contains))!;

object Handle(string path, Func<string, string?> query, JsonObject body, byte[]? upload, string root)
{
    if (path == "gettoken")
    {
        if (query("corpid") != (string?)corp["corpid"])
        {
            return Err(40013);
        }
        if (query("corpsecret") != (string?)corp["corpsecret"])
        {
            return Err(40001);
        }
        // Each call issues a new token and no token ever expires, whatever expires_in says. The
        // real WeChat Work server returns the same access_token on repeated calls within its
        // validity period and rejects it once the 7200 seconds have passed.
        var token = NewId();
        tokens.Add(token);
        return Ok(new() { ["access_token"] = token, ["expires_in"] = 7200 });
    }
    if (!tokens.Contains(query("access_token") ?? ""))
    {
        return Err(string.IsNullOrEmpty(query("access_token")) ? 41001 : 40014);
    }
    var (id, userid) = (query("id") ?? query("department_id"), query("userid"));
    if (id != null && Find(departments, "id", int.Parse(id)) == null)
    {
        return Err(60003);
    }
    if (userid != null && Find(members, "userid", userid) == null)
    {
        return Err(60111);
    }
    switch (path)
    {
        case "get_jsapi_ticket":
        case "ticket/get" when query("type") == "agent_config":
            // A new random ticket comes back on every call. The real WeChat Work server returns
            // the same ticket on repeated calls within its validity period.
            return Ok(new() { ["ticket"] = NewId(), ["expires_in"] = 7200 });
        case "department/list":
        {
            var ids = id == null ? null : Below(int.Parse(id));
            return Ok(new() { ["department"] = Array(departments.Where(d => ids == null || ids.Contains((int)d!["id"]!))) });
        }
        case "user/list":
        case "user/simplelist":
        {
            var users = MembersOf(query("fetch_child") == "1" ? Below(int.Parse(id!)) : new List<int> { int.Parse(id!) });
            users = users.Select(m => path == "user/list" ? m : Pick(m, "userid", "name", "department"));
            return Ok(new() { ["userlist"] = Array(users) });
        }
        case "externalcontact/get_follow_user_list":
        {
            var following = externals.SelectMany(e => e!["follow_user"]!.AsArray()).Select(f => (string)f!["userid"]!);
            return Ok(new() { ["follow_user"] = Array(members.Select(m => (string)m!["userid"]!).Where(following.Contains)) });
        }
        case "tag/create":
        {
            var tagid = (int?)body["tagid"] ?? 0;
            if (string.IsNullOrEmpty((string?)body["tagname"]) || Find(tags, "tagid", tagid) != null)
            {
                return Err(40058);
            }
            tagid = tagid != 0 ? tagid : tags.Select(t => (int)t!["tagid"]!).DefaultIfEmpty(0).Max() + 1;
            tags.Add(new JsonObject { ["tagid"] = tagid, ["tagname"] = (string?)body["tagname"], ["userlist"] = new JsonArray(), ["partylist"] = new JsonArray() });
            return Ok(new() { ["tagid"] = tagid });
        }
        case "tag/list":
            return Ok(new() { ["taglist"] = Array(tags.Select(t => Pick(t!, "tagid", "tagname"))) });
        case "tag/get":
        case "tag/update":
        case "tag/delete":
        case "tag/addtagusers":
        case "tag/deltagusers":
        {
            var tag = Find(tags, "tagid", (int?)body["tagid"] ?? int.Parse(query("tagid") ?? "0"));
            if (tag == null)
            {
                return Err(40068);
            }
            var (userlist, partylist) = (tag["userlist"]!.AsArray(), tag["partylist"]!.AsArray());
            if (path == "tag/get")
            {
                var users = userlist.Select(u => Pick(Find(members, "userid", u)!, "userid", "name"));
                return Ok(new() { ["tagname"] = tag["tagname"]!.DeepClone(), ["userlist"] = Array(users), ["partylist"] = partylist.DeepClone() });
            }
            if (path == "tag/update")
            {
                tag["tagname"] = (string?)body["tagname"];
                return Ok();
            }
            if (path == "tag/delete")
            {
                tags.Remove(tag);
                return Ok();
            }
            // tag/addtagusers and tag/deltagusers
            var known = Values<string>(body["userlist"]).ToLookup(u => Find(members, "userid", u) != null);
            var parties = Values<int>(body["partylist"]).ToLookup(p => Find(departments, "id", p) != null);
            known[true].ToList().ForEach(u => Toggle(userlist, u, path == "tag/addtagusers"));
            parties[true].ToList().ForEach(p => Toggle(partylist, p, path == "tag/addtagusers"));
            return Ok(new() { ["invalidlist"] = string.Join("|", known[false]), ["invalidparty"] = Array(parties[false]) });
        }
        case "externalcontact/add_contact_way":
        {
            body["config_id"] = NewId();
            ways.Add(body.DeepClone());
            var reply = Ok(Pick(body, "config_id"));
            if ((int?)body["scene"] == 2)
            {
                reply["qr_code"] = $"{root}contact_way/qr/{body["config_id"]}";
            }
            return reply;
        }
        case "externalcontact/update_contact_way":
        {
            var way = Find(ways, "config_id", body["config_id"]);
            if (way == null)
            {
                return Err(40058);
            }
            // The way's type and scene are fixed when it is added.
            foreach (var (key, value) in body.Where(p => p.Value != null && p.Key != "type" && p.Key != "scene").ToList())
            {
                way[key] = value!.DeepClone();
            }
            return Ok();
        }
        case "externalcontact/list_contact_way":
            return Ok(new() { ["contact_way"] = Array(ways.Select(w => Pick(w!, "config_id"))) });
        case "externalcontact/add_corp_tag":
        {
            // With a group_id the tags join that group, else they make a new group.
            var group = body["group_id"] == null ? null : Find(corpTags, "group_id", body["group_id"]) ?? throw new KeyNotFoundException();
            group ??= new JsonObject
            {
                ["group_id"] = "et" + NewId(), ["group_name"] = (string?)body["group_name"] ?? throw new ArgumentException(), ["create_time"] = Now(), ["order"] = (int?)body["order"] ?? 0, ["tag"] = new JsonArray(),
            };
            var added = body["tag"]!.AsArray().Select(t => new JsonObject
            {
                ["id"] = "et" + NewId(), ["name"] = (string)t!["name"]!, ["create_time"] = Now(), ["order"] = (int?)t["order"] ?? 0,
            }).ToList();
            if (added.Count == 0)
            {
                return Err(40058);
            }
            if (group.Parent == null)
            {
                corpTags.Add(group);
            }
            added.ForEach(t => group["tag"]!.AsArray().Add(t.DeepClone()));
            var result = group.DeepClone();
            result["tag"] = Array(added);
            return Ok(new() { ["tag_group"] = result });
        }
        case "externalcontact/edit_corp_tag":
        {
            var group = Find(corpTags, "group_id", body["id"]);
            var tag = group ?? CorpTags().FirstOrDefault(t => JsonNode.DeepEquals(t["id"], body["id"]));
            if (tag == null)
            {
                return Err(40068);
            }
            if (body["name"] != null)
            {
                tag[group != null ? "group_name" : "name"] = (string?)body["name"];
            }
            tag["order"] = (int?)body["order"] ?? 0;
            return Ok();
        }
        case "externalcontact/del_corp_tag":
        {
            var (tagIds, groupIds) = (Values<string>(body["tag_id"]), Values<string>(body["group_id"]));
            var doomed = CorpTags().Where(t => tagIds.Contains((string)t["id"]!)).Concat(corpTags.Where(g => groupIds.Contains((string)g!["group_id"]!))).ToList();
            if (doomed.Count == 0)
            {
                return Err(40068);
            }
            doomed.ForEach(n => n!.Parent!.AsArray().Remove(n));
            return Ok();
        }
        case "externalcontact/get_corp_tag_list":
            return Ok(new() { ["tag_group"] = corpTags.DeepClone() });
        case "externalcontact/mark_tag":
        {
            var follow = Find(Find(externals, "external_userid", body["external_userid"])!["follow_user"]!.AsArray(), "userid", body["userid"])!;
            var (known, adding) = (CorpTags().Select(t => (string)t["id"]!), Values<string>(body["add_tag"]));
            if (!adding.All(known.Contains))
            {
                return Err(40068);
            }
            var marked = follow["tags"] as JsonArray ?? (JsonArray)(follow["tags"] = new JsonArray());
            adding.ForEach(t => Toggle(marked, t, true));
            Values<string>(body["remove_tag"]).ForEach(t => Toggle(marked, t, false));
            return Ok();
        }
        case "externalcontact/list":
        {
            var ids = externals.Where(e => Find(e!["follow_user"]!.AsArray(), "userid", userid) != null).Select(e => (string)e!["external_userid"]!);
            return Ok(new() { ["external_userid"] = Array(ids) });
        }
        case "externalcontact/get":
        {
            var contact = Find(externals, "external_userid", query("external_userid"))!;
            var follows = contact["follow_user"]!.AsArray().Select(f =>
            {
                var follow = Pick(f!, "userid", "remark", "description", "createtime", "state");
                // Tags deleted from the corp's store since they were marked are left out.
                follow["tags"] = Array(corpTags.SelectMany(g => g!["tag"]!.AsArray().Where(t => Values<string>(f!["tags"]).Contains((string)t!["id"]!))
                    .Select(t => new JsonObject { ["group_name"] = (string)g["group_name"]!, ["tag_name"] = (string)t!["name"]!, ["tag_id"] = (string)t["id"]!, ["type"] = 1 })));
                return follow;
            });
            return Ok(new() { ["external_contact"] = Pick(contact, "external_userid", "name", "type", "gender", "corp_name"), ["follow_user"] = Array(follows) });
        }
        case "externalcontact/get_user_behavior_data":
        {
            var (userids, parties) = (Values<string>(body["userid"]), Values<int>(body["partyid"]));
            if (parties.Any(p => Find(departments, "id", p) == null))
            {
                return Err(60003);
            }
            if (userids.Any(u => Find(members, "userid", u) == null))
            {
                return Err(60111);
            }
            userids.AddRange(MembersOf(parties).Select(m => (string)m["userid"]!));
            var (start, end) = ((long)body["start_time"]!, (long)body["end_time"]!);
            var counts = new[] { "chat_cnt", "message_cnt", "negative_feedback_cnt", "new_apply_cnt", "new_contact_cnt" };
            var days = behavior.Where(r => userids.Contains((string)r!["userid"]!) && (long)r["stat_time"]! >= start && (long)r["stat_time"]! <= end)
                .GroupBy(r => (long)r!["stat_time"]!).OrderBy(d => d.Key).Select(day =>
                {
                    var row = new JsonObject { ["stat_time"] = day.Key };
                    counts.ToList().ForEach(c => row[c] = day.Sum(r => (int)r![c]!));
                    // Rates are averaged over the members' rows, not added.
                    row["reply_percentage"] = day.Average(r => (double)r!["reply_percentage"]!);
                    row["avg_reply_time"] = (int)day.Average(r => (int)r!["avg_reply_time"]!);
                    return row;
                });
            return Ok(new() { ["behavior_data"] = Array(days) });
        }
        case "externalcontact/groupchat/statistic":
        {
            var (from, to) = ((long)body["day_begin_time"]!, (long)body["day_end_time"]! + 86400);
            var owners = Values<string>(body["owner_filter"]?["userid_list"]);
            bool InRange(JsonNode? time) => (long)time! >= from && (long)time! < to;
            var items = chats.GroupBy(c => (string)c!["owner"]!).Where(g => owners.Count == 0 || owners.Contains(g.Key)).OrderBy(g => g.Key)
                .Select(g => new JsonObject
                {
                    ["owner"] = g.Key,
                    ["data"] = new JsonObject
                    {
                        ["new_chat_cnt"] = g.Count(c => InRange(c!["create_time"])),
                        ["chat_total"] = g.Count(),
                        ["new_member_cnt"] = g.Sum(c => c!["member_list"]!.AsArray().Count(m => InRange(m!["join_time"]))),
                        ["member_total"] = g.Sum(c => c!["member_list"]!.AsArray().Count),
                    },
                }).ToList();
            var offset = (int?)body["offset"] ?? 0;
            var page = items.Skip(offset).Take((int?)body["limit"] ?? 500).ToList();
            return Ok(new() { ["total"] = items.Count, ["next_offset"] = offset + page.Count, ["items"] = Array(page) });
        }
        case "externalcontact/groupchat/list":
        {
            var status = (int?)body["status_filter"] ?? 0;
            var owners = Values<string>(body["owner_filter"]?["userid_list"]);
            var list = chats.Where(c => (status == 0 || (int)c!["status"]! == status) && (owners.Count == 0 || owners.Contains((string)c!["owner"]!))).ToList();
            int.TryParse((string?)body["cursor"], out var cursor);
            var page = list.Skip(cursor).Take((int?)body["limit"] is > 0 and var limit ? limit : 1000).ToList();
            var next = cursor + page.Count < list.Count ? (cursor + page.Count).ToString() : "";
            return Ok(new() { ["group_chat_list"] = Array(page.Select(c => Pick(c!, "chat_id", "status"))), ["next_cursor"] = next });
        }
        case "externalcontact/groupchat/get":
        {
            var detail = Pick(Find(chats, "chat_id", body["chat_id"])!, "chat_id", "name", "owner", "create_time", "notice", "member_list", "admin_list");
            if ((int?)body["need_name"] != 1)
            {
                detail["member_list"]!.AsArray().ToList().ForEach(m => m!.AsObject().Remove("name"));
            }
            return Ok(new() { ["group_chat"] = detail });
        }
        case "media/upload" when new[] { "image", "voice", "video", "file" }.Contains(query("type")) && upload != null:
        case "media/uploadimg" when upload != null:
        {
            var mediaId = NewId();
            // Uploaded media stays retrievable until the server stops. On the real WeChat Work
            // server, a temporary media_id is valid for only three days.
            media[mediaId] = upload;
            var url = $"{root}media/get?media_id={mediaId}";
            return Ok(path == "media/upload" ? new() { ["type"] = query("type"), ["media_id"] = mediaId, ["created_at"] = Now() } : new() { ["url"] = url });
        }
        case "media/get":
        case "media/get/jssdk":
            return media.TryGetValue(query("media_id") ?? "", out var bytes) ? bytes : Err(40007);
        default:
            return Err(40058);
    }
}
