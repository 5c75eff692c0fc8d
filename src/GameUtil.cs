/*
 * Looks up dialog text by TextId. The enum value is the index into one of two arrays that run in
 * parallel, and the array is chosen by the system language.
 */
using UnityEngine;

/// <summary>
/// Texts shown by the dialogs, in English or (on a Japanese system) Japanese.
/// </summary>
public static class GameUtil {
	/// <summary>
	/// A new id needs a string at the same position in both arrays; otherwise later lookups shift
	/// or run past the end.
	/// </summary>
	public enum TextId {
		ENDLESS_NOT_OPEN,
		TUTORIAL_ENDLESS_OPEN_1,
		TUTORIAL_ENDLESS_OPEN_2,
		TUTORIAL_ENDLESS_OPEN_3,
		TUTORIAL_EXTRA_STAGE,
		EXTRA_TITLE,
		REVIEW_REQUEST,
		REVIEW_YES,
		REVIEW_NO,
		NO_HEART,
		WATCH_A_MOVIE_AD,
		CANCEL,
		ADCOLONY_UNAVAILABLE,
		COMPLETE_PURCHASE,
		RESTORE_ERROR,
		RESTORE_PURCHASED,
		RESTORE_NOT_PURCHASED
	}

	// In TextId order.
	static string[] english = {
		"Clear more levels to open Endless mode.",
		"Endless mode is now open!",
		"Enemies keep coming in waves.\nThe clock runs only while enemies remain.",
		"Shoot as many stars as you can and aim for the top of the ranking!",
		"The extra stages are open!\nThey are harder versions of the first world.",
		"Extra Stage",
		"Enjoying the game? Would you rate it in the store?",
		"Rate",
		"Not now",
		"You have no hearts left. Watch a video to refill them?",
		"Watch video",
		"Cancel",
		"No video is available now.\nYour hearts have been refilled anyway.",
		"Thank you! Ads have been removed.",
		"Could not restore your purchase.\nCheck your connection and try again.",
		"Your purchase has been restored.",
		"No purchase was found."
	};

	/// <summary>
	/// Must match english entry for entry and in the same order, since both arrays are read with
	/// one index.
	/// </summary>
	static string[] japanese = {
		"もっとレベルをクリアするとエンドレスモードが開放されます。",
		"エンドレスモードが開放されました！",
		"敵が次々と現れます。\n敵がいる間だけ時間が減ります。",
		"できるだけ多くの星を射てランキング上位を目指そう！",
		"エクストラステージが開放されました！\n最初のワールドの難しい版です。",
		"エクストラステージ",
		"楽しんでいますか？ストアで評価していただけませんか？",
		"評価する",
		"あとで",
		"ハートがありません。動画を見てハートを回復しますか？",
		"動画を見る",
		"キャンセル",
		"再生できる動画がありません。\nハートは回復しました。",
		"ご購入ありがとうございます。広告を削除しました。",
		"購入を復元できませんでした。\n通信環境を確認してもう一度お試しください。",
		"購入を復元しました。",
		"復元できる購入はありません。"
	};

	public static string GetLocalizedText(TextId id) {
		// Any system language other than Japanese gets English. For example, TextId.CANCEL is 11,
		// so it returns english[11], "Cancel", or japanese[11].
		string[] texts = (Application.systemLanguage == SystemLanguage.Japanese) ? japanese : english;
		return texts[(int)id];
	}
}
