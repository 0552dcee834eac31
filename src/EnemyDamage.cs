using UnityEngine;

/// <summary>
/// An enemy's hit points, beside its EnemyController. Set from enemyParam by GetEnemyNum and
/// lowered by ExprobedDamage; at 0 the enemy dies once and its score is counted.
/// </summary>
public class EnemyDamage : MonoBehaviour {

	public int enemyHp;

	void GetEnemyNum(int num){
		enemyHp = (int)GlobalParam.enemyParam[num,0];
	}

	void ExprobedDamage(int damage){
		EnemyController enemy = GetComponent<EnemyController>();
		enemyHp -= damage;
		if(enemyHp <= 0 && enemy.state != "DEAD"){
			enemy.state = "DEAD";
			GlobalParam.Score += enemy.enemyScore;
			GlobalParam.danceingGuage += 100;
		}
	}
}
