/*
 * Spawns enemies during the GAME step while the live count stays within the difficulty's cap, one
 * per interval. Each spawn picks a weighted type, places it for the game mode, instantiates that
 * prefab, raises the count and sends SetEnemyType. SetSPPos is also sent when a marker path was
 * chosen. Enemies lower the count themselves when they are destroyed.
 */
using UnityEngine;

public class EnemyGenerate : MonoBehaviour 
{
	public GameObject[] enemy;
	public GameObject guiController;
	
	GameObject enemyObj;
	Vector3 enemyPos;
	Vector3 enemyTargetPos;
	
	int popRand = 0;
	int popRandOld = 0;
	
	int enemyNum;
	public Vector3 popVec1;
	public Vector3 popVec2;
	int SPPos;
	GameObject SPPosVec;
	float generateAddTime = 1.0f;
	
	void Start ()
	{
	}
		
	
	void Update () 
	{
		if(GlobalParam.nowStep == GlobalParam.STEP.GAME)
		{
			if(GlobalParam.gamemode == 0)
			{
				EnemyInstance();
			}
			else if(GlobalParam.difficultyPalam[GlobalParam.difficulty,1] >= GlobalParam.enemyCount)
			{
				// Mode 1 calls the spawner difficulty + 2 times per frame, and each call adds
				// deltaTime. Example: at difficulty 1, three calls advance the interval by 3 times
				// deltaTime.
				for(int i = 0; i <	GlobalParam.difficulty + 2; i++)
				{
					EnemyInstance();
				}
			}
		}
	}
	
	void EnemyInstance()
	{
		if(GlobalParam.difficultyPalam[GlobalParam.difficulty,1] >= GlobalParam.enemyCount)
		{
			generateAddTime += Time.deltaTime;
			if(generateAddTime > GlobalParam.difficultyPalam[GlobalParam.difficulty,2])
			{
				// The type is chosen first because mode 1 placement depends on it.
				EnemyChose();
				EnemyPopPosition();
				
				enemyObj = Instantiate(enemy[enemyNum],enemyPos,transform.rotation) as GameObject;			
				GlobalParam.enemyCount++;
				enemyObj.SendMessage("SetEnemyType", enemyNum);
				
				if(SPPos != 0)
				{
					enemyObj.SendMessage("SetSPPos", SPPos);
					SPPos = 0;
				}
				
				generateAddTime = 0f;
			}
		}
	}
	
	void EnemyPopPosition()
	{
		switch(GlobalParam.gamemode)
		{
			case 0:
				// Rolls 0-69 scatter across the field, 70-84 start at popVec1 on path 1, and 85-99
				// start at popVec2 on path 2.
				popRand = UnityEngine.Random.Range(0,100);
				
				if(popRand < 70)
				{
					enemyPos.x = Random.Range(-5f,5f);
					enemyPos.y = 0;
					enemyPos.z = Random.Range((float)(GlobalParam.difficulty * -1),14f);
				}
				else if(popRand < 85)
				{
					enemyPos = popVec1;
				 	SPPos = 1;
				}
				else if(popRand < 100)
				{
					enemyPos = popVec2;
					SPPos = 2;
				}
			break;
			
			case 1:
				if(enemyNum != 7)
				{
					enemyPos.x = Random.Range(-10f,10f);
					enemyPos.y = 0;
					enemyPos.z = Random.Range((float)(GlobalParam.difficulty * -2),12f);
				}
				else
				{
					Debug.Log(enemy);
					enemyPos.x = Random.Range(-10f,10f);
					enemyPos.y = 0;
					enemyPos.z = Random.Range(7f,14f);
				}
				
			break;
		}
	}
	
	void PopRaund()
	{
		do
			{
				popRand = UnityEngine.Random.Range(0,GlobalParam.popPos.GetLength(0)-2);
			}
			while (popRandOld == popRand);
			popRandOld = popRand;	
	}
	
	void PopRaundBoss()
	{
		do
			{
				popRand = UnityEngine.Random.Range(3,GlobalParam.popPos.GetLength(0));
			}
			while (popRandOld == popRand);
			popRandOld = popRand;	
	}
	
	void EnemyChose()
	{
		
		// Weights scaled by 100 are summed until they pass a roll of 0-9999. Example: weights 50,
		// 30 and 20 give 5000, 8000 and 10000, so 6500 picks type 1.
		float rnd = UnityEngine.Random.Range(0, 10000);
		float rarity = 0;
			
		switch(GlobalParam.gamemode)
		{
			case 0:
				for (int i = 0; i < GlobalParam.enemyGenetratePar.GetLength(1); i++)
				{
					rarity += GlobalParam.enemyGenetratePar[GlobalParam.difficulty, i] * 100;
					if(rarity > rnd)
					{
						enemyNum = i;
						break;
					}
				}
			break;
			
			case 1:
				for (int i = 0; i < GlobalParam.enemyGenetratePar2.GetLength(1); i++)
				{
					rarity += GlobalParam.enemyGenetratePar2[GlobalParam.difficulty, i] * 100;
					if(rarity > rnd)
					{
						enemyNum = i;
						break;
					}
				}
			break;
		}
	}
}
