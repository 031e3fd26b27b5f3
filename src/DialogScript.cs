/*
 * Shows a timed mission dialog. showLevelDialogs picks its text from GameConstants.activeLevel,
 * and showDialog takes any text. Both activate the object and schedule scaleDown, which sets the
 * Animator's complete flag and calls hideDialog 1.2 s later to deactivate it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class DialogScript : MonoBehaviour {
	public Text dialogText;
	/// <summary>
	/// Only its arrow array is used, and only in levels 4, 6 and 7.
	/// </summary>
	public GamePlayManager gpm;
	
	void Start () {
		
	}
	
	public void showLevelDialogs()
	{
		gameObject.SetActive(true);
		// Levels outside 1 to 15 keep whatever text the label last held. Levels 4, 6 and 7 also
		// hide gpm.arrow[0] to [2], so that array needs at least three entries.
		switch (GameConstants.activeLevel) {
		case 1:
			dialogText.text = "一些坏蛋正在扰乱公众，去阻止他们!";
			break;
		case 2:
			dialogText.text = "在市区阻止两个坏蛋然后在香提大厦击败另外一个首领";
			break;
		case 3:
			dialogText.text = "前往目的地阻止两个坏蛋造成破坏！然后阻止塔顶上另外两个火焰恶魔";
			break;
		case 4:
			gpm.arrow[0].gameObject.SetActive(false);
			gpm.arrow[1].gameObject.SetActive(false);
			gpm.arrow[2].gameObject.SetActive(false);
			dialogText.text = "有人偷走了你的英雄的手机,摧毁3辆汽车以平息你的英雄的怒火!";
			break;
		case 5:
			dialogText.text = "在英雄再一次发狂之前到城外去!";
			break;
		case 6:
			gpm.arrow[0].gameObject.SetActive(false);
			gpm.arrow[1].gameObject.SetActive(false);
			gpm.arrow[2].gameObject.SetActive(false);
			dialogText.text = "有人激怒了你的英雄，找人打一架并摧毁一些公共设施和汽车来使他平静!";
			break;
		case 7:
			gpm.arrow[0].gameObject.SetActive(false);
			gpm.arrow[1].gameObject.SetActive(false);
			gpm.arrow[2].gameObject.SetActive(false);
			dialogText.text = "驾驶任意一辆汽车并撞毁其他汽车!";
			break;
		case 8:
			dialogText.text = "阻止安迪维尔的两个坏蛋，然后去贫民区屋顶阻止另一个坏蛋和火焰恶魔";
			break;
		case 9:
			dialogText.text = "两个帮派在市中心斗殴，阻止他们造成破坏!";
			break;
		case 10:
			dialogText.text = "一只愤怒的大猩猩机器人逃离了科学实验室，阻止它!";
			break;
		case 11:
			dialogText.text = "一些恐怖分子正在抢劫银行！阻止他们！";
			break;
		case 12:
			dialogText.text = "怪物蜘蛛正在对公众造成严重破坏，把他们全部杀死！";
			break;
		case 13:
			dialogText.text = "一些恐怖分子袭击了警察局，阻止他们！";
			break;
		case 14:
			dialogText.text = "一些愤怒的机器人大猩猩正在攻击屋顶上的大酒店，阻止他们!";
			break;
		case 15:
			dialogText.text = "怪物蜘蛛正在对公众造成破坏，把他们全部杀死!";
			break;
		}
		// Visible for 6.5 + 1.2 = 7.7 s. Unlike showDialog, this neither cancels pending calls nor
		// sets complete back to false.
		Invoke("scaleDown",6.5f);
	}
	
	public void scaleDown()
	{
		// GetComponentInChildren checks this object first, then its children, and uses the first
		// Animator it finds.
		gameObject.GetComponentInChildren<Animator>().SetBool("complete", true);
		Invoke("hideDialog",1.2f);
	}
	
	public void hideDialog()
	{
		gameObject.SetActive(false);
	}
	
	public void showDialog(string txtToShow)
	{
		CancelInvoke();
		gameObject.SetActive(true);
		dialogText.text = txtToShow;
		gameObject.GetComponentInChildren<Animator>().SetBool("complete", false);
		// The delay adds up to 4.5 + 1.2 = 5.7 s visible. Earlier pending Invoke calls are
		// cancelled first.
		Invoke("scaleDown",4.5f);
	}
}
