/*
 * Holds a public list of SkillItem references and does nothing else.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Sprites;
public class CharacterSkillList : MonoBehaviour
{
    public List< SkillItem > mItemList;
}
