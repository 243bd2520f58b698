/*
 * Server request naming a stage, with a Reward string, PowerLevel and Tutorial flag.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Scripting;
using TrollsModel;

public class SelectStageRequest : ServerRequest {

    public string Name {
        get;
        set;
    }

	public string Reward;
	public int PowerLevel;
	public bool Tutorial;
	public SelectStageRequest () {}
}
