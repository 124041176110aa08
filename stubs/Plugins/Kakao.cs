// Stand-in for the Kakao SDK (KakaoNativeExtension, KakaoResponseHandler, KakaoGameInfo, KakaoGameUserInfo,
// KakaoGameFriends; global namespace): a sign-in service with one local account. User id and nickname come from
// the settings KAKAO_USER_ID / KAKAO_NICKNAME (defaults "1001" / "player"); its tokens, private and public data,
// hearts (regenerating below rechargeable_heart from heart_regen_starts_at), exp, best score and the times messages were sent persist in <Host.DataPath>/kakao_account.json.
// Game info and the friends come from kakao_data.json beside this assembly. Callbacks arrive on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class KakaoResponseHandler
{
	public delegate void delegateInitComplete();
	public delegate void delegateTokens(string accessToken, string refreshToken);
	public delegate void delegateAuthorized(bool authorized);
	public delegate void delegateLoginComplete();
	public delegate void delegateLoginError(string status, string message);
	public delegate void delegateLogoutComplete();
	public delegate void delegateLogoutError(string status, string message);
	public delegate void delegateUnregisterComplete();
	public delegate void delegateUnregisterError(string status, string message);
	public delegate void delegateLoadGameInfoComplete();
	public delegate void delegateLoadGameInfoError(string status, string message);
	public delegate void delegateLoadGameUserInfoComplete();
	public delegate void delegateLoadGameUserInfoError(string status, string message);
	public delegate void delegateLoadGameFriendsComplete();
	public delegate void delegateLoadGameFriendsError(string status, string message);
	public delegate void delegateLoadLeaderboardComplete();
	public delegate void delegateLoadLeaderboardError(string status, string message);
	public delegate void delegateUpdateResultComplete();
	public delegate void delegateUpdateResultError(string status, string message);
	public delegate void delegateUpdateUserComplete();
	public delegate void delegateUpdateUserError(string status, string message);
	public delegate void delegateSendImageMessageComplete();
	public delegate void delegateSendImageMessageError(string status, string message);
	public delegate void delegateSendInviteImageMessageComplete();
	public delegate void delegateSendInviteImageMessageError(string status, string message);
}

public class KakaoGameInfo
{
	public static KakaoGameInfo Instance { get; } = new KakaoGameInfo();

	public int max_heart { get; internal set; }
	public int rechargeable_heart { get; internal set; }
	public int heart_regen_interval { get; internal set; }
	public int invitation_interval { get; internal set; }
	public int game_message_interval { get; internal set; }
	public DateTime last_score_reset_time { get; internal set; }
	public DateTime next_score_reset_time { get; internal set; }
	public double last_score_reset_timestamp { get; internal set; }
	public double next_score_reset_timestamp { get; internal set; }
	public string min_version_for_ios { get; internal set; }
	public string current_version_for_ios { get; internal set; }
	public string min_version_for_android { get; internal set; }
	public string current_version_for_android { get; internal set; }
	public string notice { get; internal set; }
}

public class KakaoGameUserInfo
{
	public static KakaoGameUserInfo Instance { get; } = new KakaoGameUserInfo();

	public class Score
	{
		public int season_score { get; internal set; }
	}

	public string user_id { get; internal set; }
	public string nickname { get; internal set; }
	public string profile_image_url { get; internal set; }
	public bool message_blocked { get; internal set; }
	public int exp { get; internal set; }
	public int heart { get; internal set; }
	public double heart_regen_starts_at { get; internal set; }
	public double server_time { get; internal set; }
	public byte[] publicData { get; internal set; }
	public byte[] privateData { get; internal set; }
	public int message_count { get; internal set; }
	public List<Score> scores { get; internal set; } = new List<Score>();

	internal void Clear()
	{
		user_id = nickname = profile_image_url = null;
		message_blocked = false;
		exp = heart = message_count = 0;
		heart_regen_starts_at = server_time = 0;
		publicData = privateData = null;
		scores = new List<Score>();
	}
}

public class KakaoGameFriends
{
	public static KakaoGameFriends Instance { get; } = new KakaoGameFriends();

	/// <summary>A KakaoTalk friend who does not play yet (someone to invite).</summary>
	public class KakaotalkFriend
	{
		public string userid { get; internal set; }
		public string nickname { get; internal set; }
		public string profileImageUrl { get; internal set; }
		public bool supportedDevice { get; internal set; }
	}

	/// <summary>A player on the leaderboard (the user included), ranked from 1.</summary>
	public class LeaderboardFriend
	{
		public string userid { get; internal set; }
		public string nickname { get; internal set; }
		public string friendNickName { get; internal set; }
		public string profileImageUrl { get; internal set; }
		public int seasonScore { get; internal set; }
		public int rank { get; internal set; }
		public long lastMessageSentAt { get; internal set; }
		public bool messageBlocked { get; internal set; }
	}

	public Dictionary<string, KakaotalkFriend> kakaotalkFriends { get; internal set; } = new Dictionary<string, KakaotalkFriend>();
	public Dictionary<string, LeaderboardFriend> leaderboardFriends { get; internal set; } = new Dictionary<string, LeaderboardFriend>();
}

public class KakaoNativeExtension
{
	public static KakaoNativeExtension Instance { get; } = new KakaoNativeExtension();

	const string NotSignedIn = "-400";

	// ---------------------------------------------------------------- sign-in

	/// <summary>Completes, then hands back the cached tokens (if any).</summary>
	public void Init(KakaoResponseHandler.delegateInitComplete complete, KakaoResponseHandler.delegateTokens tokens)
	{
		Host.Post(() =>
		{
			complete?.Invoke();
			KakaoAccount a = KakaoAccount.Load();
			if (!string.IsNullOrEmpty(a.access_token)) tokens?.Invoke(a.access_token, a.refresh_token);
		});
	}

	public void Authorized(KakaoResponseHandler.delegateAuthorized authorized)
	{
		Host.Post(() => authorized?.Invoke(hasValidTokenCache()));
	}

	public bool hasValidTokenCache() => !string.IsNullOrEmpty(KakaoAccount.Load().access_token);

	public void updateTokenCache(string accessToken, string refreshToken)
	{
		KakaoAccount a = KakaoAccount.Load();
		a.access_token = string.IsNullOrEmpty(accessToken) ? null : accessToken;
		a.refresh_token = string.IsNullOrEmpty(accessToken) ? null : refreshToken;
		a.Save();
	}

	/// <summary>
	/// Here Login never shows a sign-in screen and never calls error: it makes fresh random tokens
	/// for the configured local account, while the Kakao SDK signs the user in with Kakao and
	/// reports a failure to error.
	/// </summary>
	public void Login(KakaoResponseHandler.delegateLoginComplete complete, KakaoResponseHandler.delegateLoginError error)
	{
		Host.Post(() =>
		{
			KakaoAccount a = KakaoAccount.Load();
			a.access_token = "at-" + Guid.NewGuid().ToString("N");
			a.refresh_token = "rt-" + Guid.NewGuid().ToString("N");
			a.Save();
			Debug.Log("[Kakao] signed in as " + a.user_id + " (" + a.nickname + ")");
			complete?.Invoke();
		});
	}

	public void Logout(KakaoResponseHandler.delegateLogoutComplete complete, KakaoResponseHandler.delegateLogoutError error)
	{
		Host.Post(() =>
		{
			KakaoAccount a = KakaoAccount.Load();
			a.access_token = a.refresh_token = null;
			a.Save();
			Debug.Log("[Kakao] signed out " + a.user_id);
			complete?.Invoke();
		});
	}

	/// <summary>Forgets the account: its file is deleted and the loaded user info cleared.</summary>
	public void Unregister(KakaoResponseHandler.delegateUnregisterComplete complete, KakaoResponseHandler.delegateUnregisterError error)
	{
		Host.Post(() =>
		{
			KakaoAccount.Delete();
			KakaoGameUserInfo.Instance.Clear();
			KakaoGameFriends.Instance.kakaotalkFriends = new Dictionary<string, KakaoGameFriends.KakaotalkFriend>();
			KakaoGameFriends.Instance.leaderboardFriends = new Dictionary<string, KakaoGameFriends.LeaderboardFriend>();
			Debug.Log("[Kakao] account unregistered");
			complete?.Invoke();
		});
	}

	// ---------------------------------------------------------------- loading

	public void loadGameInfo(KakaoResponseHandler.delegateLoadGameInfoComplete complete, KakaoResponseHandler.delegateLoadGameInfoError error)
	{
		SignedIn(a =>
		{
			KakaoData.GameInfo g = KakaoData.Get().game_info;
			KakaoGameInfo i = KakaoGameInfo.Instance;
			i.max_heart = g.max_heart;
			i.rechargeable_heart = g.rechargeable_heart;
			i.heart_regen_interval = g.heart_regen_interval;
			i.invitation_interval = g.invitation_interval;
			i.game_message_interval = g.game_message_interval;
			i.min_version_for_ios = g.min_version_for_ios;
			i.current_version_for_ios = g.current_version_for_ios;
			i.min_version_for_android = g.min_version_for_android;
			i.current_version_for_android = g.current_version_for_android;
			i.notice = g.notice;
			// The leaderboard season is a week from Monday 00:00 (local time).
			DateTime today = DateTime.Now.Date;
			DateTime last = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
			i.last_score_reset_time = last;
			i.next_score_reset_time = last.AddDays(7);
			i.last_score_reset_timestamp = new DateTimeOffset(last).ToUnixTimeSeconds();
			i.next_score_reset_timestamp = new DateTimeOffset(last.AddDays(7)).ToUnixTimeSeconds();
			complete?.Invoke();
		}, (s, m) => error?.Invoke(s, m));
	}

	public void loadGameUserInfo(KakaoResponseHandler.delegateLoadGameUserInfoComplete complete, KakaoResponseHandler.delegateLoadGameUserInfoError error)
	{
		SignedIn(a =>
		{
			KakaoGameUserInfo u = KakaoGameUserInfo.Instance;
			u.user_id = a.user_id;
			u.nickname = a.nickname;
			u.profile_image_url = "";
			u.message_blocked = false;
			u.exp = a.exp;
			u.heart = a.RegenerateHearts();
			u.heart_regen_starts_at = a.heart_regen_starts_at;
			u.server_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			u.publicData = a.public_data;
			u.privateData = a.private_data;
			u.message_count = 0;
			u.scores = new List<KakaoGameUserInfo.Score>();
			if (a.best_score > 0) u.scores.Add(new KakaoGameUserInfo.Score { season_score = a.best_score });
			complete?.Invoke();
		}, (s, m) => error?.Invoke(s, m));
	}

	public void loadGameFriends(KakaoResponseHandler.delegateLoadGameFriendsComplete complete, KakaoResponseHandler.delegateLoadGameFriendsError error)
	{
		SignedIn(a =>
		{
			var talk = new Dictionary<string, KakaoGameFriends.KakaotalkFriend>();
			foreach (KakaoData.Friend f in KakaoData.Get().friends)
				if (!f.app_user && f.userid != a.user_id && !talk.ContainsKey(f.userid))
					talk[f.userid] = new KakaoGameFriends.KakaotalkFriend { userid = f.userid, nickname = f.nickname, profileImageUrl = f.profile_image_url ?? "", supportedDevice = f.supported_device };
			KakaoGameFriends.Instance.kakaotalkFriends = talk;
			KakaoGameFriends.Instance.leaderboardFriends = Leaderboard(a);
			complete?.Invoke();
		}, (s, m) => error?.Invoke(s, m));
	}

	/// <summary>
	/// leaderboardKey is ignored here: the same board is always built from the local best score and
	/// the friends in kakao_data.json, whereas the Kakao SDK loads the leaderboard of that key.
	/// </summary>
	public void loadLeaderboard(string leaderboardKey, KakaoResponseHandler.delegateLoadLeaderboardComplete complete, KakaoResponseHandler.delegateLoadLeaderboardError error)
	{
		SignedIn(a =>
		{
			KakaoGameFriends.Instance.leaderboardFriends = Leaderboard(a);
			complete?.Invoke();
		}, (s, m) => error?.Invoke(s, m));
	}

	/// <summary>The user and the friends who play, by season score (highest first), ranked from 1.</summary>
	static Dictionary<string, KakaoGameFriends.LeaderboardFriend> Leaderboard(KakaoAccount a)
	{
		var all = new List<KakaoGameFriends.LeaderboardFriend>
		{
			new KakaoGameFriends.LeaderboardFriend { userid = a.user_id, nickname = a.nickname, friendNickName = a.nickname, profileImageUrl = "", seasonScore = a.best_score }
		};
		foreach (KakaoData.Friend f in KakaoData.Get().friends)
			if (f.app_user && all.All(x => x.userid != f.userid))
				all.Add(new KakaoGameFriends.LeaderboardFriend
				{
					userid = f.userid, nickname = f.nickname, friendNickName = f.friend_nickname ?? f.nickname,
					profileImageUrl = f.profile_image_url ?? "", seasonScore = f.season_score, messageBlocked = f.message_blocked,
				});
		var board = new Dictionary<string, KakaoGameFriends.LeaderboardFriend>();
		int rank = 0;
		foreach (var e in all.OrderByDescending(x => x.seasonScore))
		{
			e.rank = ++rank;
			e.lastMessageSentAt = a.last_message_sent_at.TryGetValue(e.userid, out long t) ? t : 0;
			board[e.userid] = e;
		}
		return board;
	}

	// ---------------------------------------------------------------- storing

	/// <summary>Keeps the best score, adds exp, and stores the data given (null leaves it as it was).</summary>
	public void updateResult(string leaderboardKey, int score, int exp, byte[] publicData, byte[] privateData,
		KakaoResponseHandler.delegateUpdateResultComplete complete, KakaoResponseHandler.delegateUpdateResultError error)
	{
		SignedIn(a =>
		{
			a.best_score = Math.Max(a.best_score, score);
			a.exp += exp;
			if (publicData != null) a.public_data = publicData;
			if (privateData != null) a.private_data = privateData;
			a.Save();
			Debug.Log("[Kakao] result " + leaderboardKey + ": score " + score + " (best " + a.best_score + ")");
			complete?.Invoke();
		}, (s, m) => error?.Invoke(s, m));
	}

	/// <summary>Stores the account's private data (used by the project's UserUpdate).</summary>
	public void updateUser(byte[] privateData, KakaoResponseHandler.delegateUpdateUserComplete complete, KakaoResponseHandler.delegateUpdateUserError error)
	{
		SignedIn(a =>
		{
			a.private_data = privateData;
			a.Save();
			complete?.Invoke();
		}, (s, m) => error?.Invoke(s, m));
	}

	// ---------------------------------------------------------------- messages

	public void SendImageMessage(string templateId, string receiverId, string imagePath, string executeUrl, Dictionary<string, string> metaInfo,
		KakaoResponseHandler.delegateSendImageMessageComplete complete, KakaoResponseHandler.delegateSendImageMessageError error)
	{
		// Nothing is delivered here: the send is only logged and its time recorded for the
		// receiver, which later feeds lastMessageSentAt, whereas the Kakao SDK sends a KakaoTalk
		// message.
		SignedIn(a =>
		{
			Record(a, "image message", templateId, receiverId, imagePath, executeUrl, metaInfo);
			complete?.Invoke();
		}, (s, m) => error?.Invoke(s, m));
	}

	public void SendInviteImageMessage(string templateId, string receiverId, string imagePath, Dictionary<string, string> metaInfo,
		KakaoResponseHandler.delegateSendInviteImageMessageComplete complete, KakaoResponseHandler.delegateSendInviteImageMessageError error)
	{
		SignedIn(a =>
		{
			Record(a, "invite message", templateId, receiverId, imagePath, null, metaInfo);
			complete?.Invoke();
		}, (s, m) => error?.Invoke(s, m));
	}

	static void Record(KakaoAccount a, string kind, string templateId, string receiverId, string imagePath, string executeUrl, Dictionary<string, string> metaInfo)
	{
		a.last_message_sent_at[receiverId ?? ""] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		a.Save();
		string meta = metaInfo == null ? "" : string.Join(", ", metaInfo.Select(p => p.Key + "=" + p.Value));
		Debug.Log("[Kakao] " + kind + " " + templateId + " from " + a.user_id + " to " + receiverId
			+ (string.IsNullOrEmpty(imagePath) ? "" : " image " + imagePath)
			+ (string.IsNullOrEmpty(executeUrl) ? "" : " execute " + executeUrl)
			+ " {" + meta + "}");
	}

	/// <summary>Next frame: runs the work with the account when signed in, else answers "-400".</summary>
	static void SignedIn(Action<KakaoAccount> work, Action<string, string> error)
	{
		Host.Post(() =>
		{
			KakaoAccount a = KakaoAccount.Load();
			if (string.IsNullOrEmpty(a.access_token)) error(NotSignedIn, "not signed in");
			else work(a);
		});
	}
}

/// <summary>The local account, as kept in &lt;Host.DataPath&gt;/kakao_account.json (byte arrays as base64).</summary>
internal sealed class KakaoAccount
{
	public string user_id { get; set; }
	public string nickname { get; set; }
	public string access_token { get; set; }
	public string refresh_token { get; set; }
	public byte[] private_data { get; set; }
	public byte[] public_data { get; set; }
	public int heart { get; set; }
	/// <summary>Unix seconds from which the next heart regenerates; 0 at or above rechargeable_heart.</summary>
	public double heart_regen_starts_at { get; set; }
	public int exp { get; set; }
	public int best_score { get; set; }
	public Dictionary<string, long> last_message_sent_at { get; set; } = new Dictionary<string, long>();

	static string FilePath => Path.Combine(Host.DataPath, "kakao_account.json");
	static string Setting(string name, string fallback)
	{
		string v = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(v) ? fallback : v;
	}

	/// <summary>The stored account of the configured user, or a new one (no tokens, no data) when there is none.</summary>
	internal static KakaoAccount Load()
	{
		string id = Setting("KAKAO_USER_ID", "1001");
		KakaoAccount a = null;
		if (File.Exists(FilePath))
		{
			try { a = JsonSerializer.Deserialize<KakaoAccount>(File.ReadAllText(FilePath)); }
			catch (JsonException e) { Debug.LogError("[Kakao] unreadable " + FilePath + ": " + e.Message); }
		}
		if (a == null || a.user_id != id)
			a = new KakaoAccount { user_id = id, heart = KakaoData.Get().game_info.rechargeable_heart };
		a.nickname = Setting("KAKAO_NICKNAME", "player");
		if (a.last_message_sent_at == null) a.last_message_sent_at = new Dictionary<string, long>();
		return a;
	}

	/// <summary>Below rechargeable_heart, one heart for each heart_regen_interval elapsed since heart_regen_starts_at (up to
	/// rechargeable_heart), the start moving on by as many intervals; a start is set when there is none. Saved.</summary>
	internal int RegenerateHearts()
	{
		KakaoData.GameInfo g = KakaoData.Get().game_info;
		double now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
		if (heart < g.rechargeable_heart)
		{
			if (heart_regen_starts_at == 0) heart_regen_starts_at = now;
			int regenerated = Math.Min(g.rechargeable_heart - heart, (int)((now - heart_regen_starts_at) / g.heart_regen_interval));
			heart += regenerated;
			heart_regen_starts_at += regenerated * g.heart_regen_interval;
		}
		if (heart >= g.rechargeable_heart) heart_regen_starts_at = 0;
		Save();
		return heart;
	}

	internal void Save()
	{
		Directory.CreateDirectory(Host.DataPath);
		File.WriteAllText(FilePath, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
	}

	internal static void Delete()
	{
		if (File.Exists(FilePath)) File.Delete(FilePath);
	}
}

/// <summary>kakao_data.json (copied beside the assembly): the game info and the user's friends.</summary>
internal sealed class KakaoData
{
	internal sealed class GameInfo
	{
		public int max_heart { get; set; }
		public int rechargeable_heart { get; set; }
		public int heart_regen_interval { get; set; }
		public int invitation_interval { get; set; }
		public int game_message_interval { get; set; }
		public string min_version_for_ios { get; set; }
		public string current_version_for_ios { get; set; }
		public string min_version_for_android { get; set; }
		public string current_version_for_android { get; set; }
		public string notice { get; set; }
	}

	internal sealed class Friend
	{
		public string userid { get; set; }
		public string nickname { get; set; }
		public string friend_nickname { get; set; }
		public string profile_image_url { get; set; }
		/// <summary>Plays the game: on the leaderboard; otherwise a KakaoTalk friend to invite.</summary>
		public bool app_user { get; set; }
		public int season_score { get; set; }
		public bool message_blocked { get; set; }
		public bool supported_device { get; set; }
	}

	public GameInfo game_info { get; set; } = new GameInfo();
	public List<Friend> friends { get; set; } = new List<Friend>();

	static KakaoData data;

	internal static KakaoData Get()
	{
		if (data != null) return data;
		foreach (string dir in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(typeof(KakaoData).Assembly.Location) })
		{
			string file = string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, "kakao_data.json");
			if (file == null || !File.Exists(file)) continue;
			data = JsonSerializer.Deserialize<KakaoData>(File.ReadAllText(file)) ?? new KakaoData();
			if (data.game_info == null) data.game_info = new GameInfo();
			if (data.friends == null) data.friends = new List<Friend>();
			return data;
		}
		Debug.LogError("[Kakao] kakao_data.json not found beside " + AppContext.BaseDirectory);
		return data = new KakaoData();
	}
}
