// What a duration skill affects: an attribute, bleeding, stun or being airborne.
public enum EM_SKILL_VALUE_TYPE
{
	none,
	attribute,
	bleed,
	stun,
	air
}
