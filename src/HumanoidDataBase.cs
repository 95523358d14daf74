/*
 * Singleton cache of movement, health and zombie records. Each record is read by id from its own
 * database table the first time it is asked for and served from a per-type dictionary afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using Lanbenex.Models;

public class HumanoidDataBase : MonoBehaviour
{
	Dictionary<string, Move>moves = new Dictionary<string, Move>();
	Dictionary<string, Health>healths = new Dictionary<string, Health>();
	Dictionary<string, Zombie>zombies = new Dictionary<string, Zombie>();
	
	public static HumanoidDataBase Instance{
		get{return Singleton<HumanoidDataBase>.Instance;}
	}
	
	Move GetMoveById(string id){
		return DatabaseManager.GetByIdAndTable<Move>(id, "Move");
	}
	
	Health GetHealthById(string id){
		return DatabaseManager.GetByIdAndTable<Health>(id, "Health");
	}
	
	/// <summary>
	/// Unlike GetZombieModel, this queries the table on every call and does not use the cache.
	/// </summary>
	public Zombie GetZombieById(string id){
		return DatabaseManager.GetByIdAndTable<Zombie>(id, "Zombie");
	}
	
	public Move GetMoveModel(string id){
		Move move = null;
		// A miss queries the table and stores whatever comes back, null included, so each id
		// reaches the database at most once.
		if(!moves.TryGetValue(id, out move)){
			move = GetMoveById(id);
			moves.Add(id, move);
		}
		
		return move;
	}
	
	public Health GetHealthModel(string id){
		Health health = null;
		if(!healths.TryGetValue(id, out health)){
			health = GetHealthById(id);
			healths.Add(id, health);
		}
		
		return health;
	}
	
	public Zombie GetZombieModel(string id){
		Zombie zombie = null;
		if(!zombies.TryGetValue(id, out zombie)){
			zombie = GetZombieById(id);
			zombies.Add(id, zombie);
		}
		
		return zombie;
	}
}
