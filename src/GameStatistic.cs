/*
 * Fills the end-of-level statistics screen from Manager.Instance when it starts: score, cash, kill
 * percentage and kill count. It then adds one MedalUI panel for each bonus earned, each with a
 * fixed id from 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStatistic : MonoBehaviour {

	public GameObject PointUIPrefab;

	public Text ScoreUI;
	public Text CashUI;
	public Text KillRatio;
	public Text EnemiesDestroyed;

	public Transform PanelSpawnPoint;

	void Start()
	{
		Manager m = Manager.Instance;
		int offset = 0;

		ScoreUI.text = m.GetScore().ToString();
		CashUI.text = m.GetCash().ToString();
		// Divides as floats before truncating, so 15 killed of 20 gives 75 and any fraction is
		// dropped.
		KillRatio.text = ((int)((float)m.EnemiesKilled/m.maxEnemyAmount*100.0f)).ToString();
		EnemiesDestroyed.text = m.EnemiesKilled.ToString();

		if(m.GotPointForCompleteingLevel)
		{
			offset++;
			SpawnPoint("Level Complete", offset, 0);
		}
		if(m.GotPointForKillingAllEnemies)
		{
			offset++;
			SpawnPoint ("100% Enemies Destroyed", offset, 1);
		}
		if(m.GotPointForKillingHalfEnemies)
		{
			offset++;
			SpawnPoint("50% Enemies Destroyed", offset, 2);
		}
		if(m.GotPointForSurvivingWithNoDamageTaken)
		{
			offset++;
			SpawnPoint("No Damage", offset, 3);
		}
	}


	public void SpawnPoint(string text, int offset, int id)
	{
		Debug.Log(text);
		var go = Instantiate(PointUIPrefab, PanelSpawnPoint,false);
		MedalUI script = go.GetComponent<MedalUI>();
		script.Show(text, id);

	}
}
