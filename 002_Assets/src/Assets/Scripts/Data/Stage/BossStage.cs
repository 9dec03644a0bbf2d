/*
 * Adds a public parameterless constructor to the partial BossStage class.
 */
using JsonFx.Json;
using ExSpriteAnimation;
using LitJson;
using UnityEngine;

public partial class BossStage
{
    /// <summary>
    /// Empty body, so fields keep only initializer or default values.
    /// </summary>
    public BossStage()
    {    
        
    }
}
