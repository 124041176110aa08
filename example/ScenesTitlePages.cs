// The start: plays the part of Unity's scenes and player. This file builds the lobby's NGUI pages that
// TitleNGUIManager opens: the prefab pages (missions, lottery, exchange, role packs, bargain pack, shop and
// unlock dialogs, new-player pack) and the scene view MainSuperworth, each with the fields and children its
// code looks up. Title() calls TitlePages last, so these win over any earlier assignment of the same fields.
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		static void TitlePages(TitleNGUIManager ngui)
		{
			ngui._MainMissionPrefab = MissionPrefab();
			ngui._MainLotteryPrefab = LotteryPrefab();
			ngui._MainExchangePrefab = ExchangePrefab();
			RoleLibao1 r1 = Page<RoleLibao1>("RoleLibao1", out GameObject p);
			(r1.But_OK, r1.But_Close, r1.priceSprite) = (Plain("But_OK", p).transform, Plain("But_Close", p).transform, Sprite("price", p, ""));
			ngui._RoleLibao1Prefab = p.transform;
			RoleLibao2 r2 = Page<RoleLibao2>("RoleLibao2", out p);
			(r2.But_OK, r2.But_OKAll, r2.But_Close) = (Plain("But_OK", p).transform, Plain("But_OKAll", p).transform, Plain("But_Close", p).transform);
			(r2.role, r2.priceSprite) = (Sprite("role", p, ""), Sprite("price", p, ""));
			ngui._RoleLibao2Prefab = p.transform;
			MainJuhuasuan j = Page<MainJuhuasuan>("MainJuhuasuan", out p);
			(j.But_OK, j.But_Close) = (Plain("But_OK", p).transform, Plain("But_Close", p).transform);
			ngui._MainJuhuasuanPrefab = p.transform;
			ShopBuyDialog s = Page<ShopBuyDialog>("ShopBuyDialog", out p);
			(s.But_OK, s.But_Close, s.info, s.price) = (Plain("But_OK", p).transform, Plain("But_Close", p).transform, Sprite("info", p, ""), Sprite("price", p, ""));
			ngui._ShopBuyDialogPrefab = p.transform;
			UnlockBuyDialog u = Page<UnlockBuyDialog>("UnlockBuyDialog", out p);
			(u.But_OK, u.But_Close, u.info, u.price) = (Plain("But_OK", p).transform, Plain("But_Close", p).transform, Sprite("info", p, ""), Sprite("price", p, ""));
			ngui._UnlockBuyDiaogPrefab = p.transform;
			XinshouPack x = Page<XinshouPack>("XinshouPack", out p);
			(x.But_GetReward, x.But_Close) = (Plain("But_GetReward", p).transform, Plain("But_Close", p).transform);
			ngui._XinshouPackPrefab = p.transform;

			// A scene view (hidden until opened); it replaces any blank one made before.
			GameObject view = Obj("MainSuperworth", ngui.transform.parent.gameObject, false);
			MainSuperworth w = view.AddComponent<MainSuperworth>();
			(w.But_OK, w.But_Close) = (Plain("But_OK", view).transform, Plain("But_Close", view).transform);
			if (ngui.MainSuperworth != null) Object.Destroy(ngui.MainSuperworth);
			ngui.MainSuperworth = view;
		}

		/// <summary>An inactive prefab template carrying its same-named component (its Awake waits for the copy).</summary>
		static T Page<T>(string name, out GameObject p) where T : Component
		{
			p = Host.Prefab(Obj(name, null, false));
			return p.AddComponent<T>();
		}

		/// <summary>MainMission: But_Close, Grid (UIGrid) and the MissionCell template it fills seven times.</summary>
		static Transform MissionPrefab()
		{
			MainMission m = Page<MainMission>("MainMission", out GameObject p);
			m.But_Close = Plain("But_Close", p).transform;
			m.Grid = Obj("Grid", p).AddComponent<UIGrid>().transform;
			GameObject cell = Host.Prefab(Obj("MissionCell", null, false));
			Sprite("Background", Obj("button_receive", cell), "");
			Sprite("icon_reward", cell, "");
			Label("label_title", cell);
			Label("label_contents", cell);
			Label("label_count", cell);
			m.MissionCell = cell.transform;
			return p.transform;
		}

		/// <summary>MainLottery: the fridge (closed and open), the reward and cold-air sprites, the draw button,
		/// and the hidden result panel with its return / again buttons and reward icon.</summary>
		static Transform LotteryPrefab()
		{
			MainLottery l = Page<MainLottery>("MainLottery", out GameObject p);
			l.But_Close = Plain("But_Close", p).transform;
			l.Bingxiang = Sprite("Bingxiang", p, "Bingxiang").transform;
			l.Bingxiang_Open = Sprite("Bingxiang_Open", p, "Bingxiang_Open").transform;
			l.Reward = Sprite("Reward", p, "");
			l.Effect_Hanqi = Sprite("Effect_Hanqi", p, "");
			l.But_Choujiang = Plain("But_Choujiang", p).transform;
			GameObject result = Obj("ResultShow", p, false);
			l.ResultShow = result.transform;
			l.But_Return = Plain("But_Return", result).transform;
			l.But_Again = Plain("But_Again", result).transform;
			l.rewardIcon = Sprite("rewardIcon", result, "");
			return p.transform;
		}

		/// <summary>MainExchange: But_Close, But_Exchange and the code input "Input" whose child "Label" holds
		/// what the player typed (the start's `type Input CODE`).</summary>
		static Transform ExchangePrefab()
		{
			MainExchange e = Page<MainExchange>("MainExchange", out GameObject p);
			e.But_Close = Plain("But_Close", p).transform;
			e.But_Exchange = Plain("But_Exchange", p).transform;
			GameObject input = Obj("Input", p);
			Label("Label", input);
			e.Input = input.transform;
			return p.transform;
		}
	}
}
