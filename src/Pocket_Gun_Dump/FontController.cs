/*
 * Picks which bitmap-font material and font TextAsset, and which size, each kind of UI text uses,
 * based on GameController.instance.playerLanguage. The language is read fresh on every call, so a
 * language change shows on the next call. Each text kind has a material getter and a font getter
 * that branch the same way. Korean uses the Korean pair when it is assigned, Chinese and Japanese
 * take a separate branch gated on the heitic field, and every other language gets that kind's
 * default typeface. Size getters branch on the same language groups but return fixed floats, while
 * the cost and getChinese getters skip the language test.
 */
using UnityEngine;

public class FontController : MonoBehaviour 
{
	/// <summary>
	/// Each typeface is a material and TextAsset pair set in the Inspector; the getters null-test
	/// only the Korean and heitic fields, so any other unassigned field is returned as null.
	/// </summary>
	public Material blackArialBevelMaterial;
	public TextAsset blackArialBevelFont;
	
	public Material brownStencilMaterial;
	public TextAsset brownStencilFont;
	
	public Material cooperBlackMaterial;
	public TextAsset cooperBlackFont;

	public Material papyrusMaterial;
	public TextAsset papyrusFont;
	
	public Material typeWriterBlackMaterial;
	public TextAsset typeWriterBlackFont;
	
	public Material heiticMaterial;
	public TextAsset heiticFont;

	/// <summary>
	/// Keep koreanMaterial and koreanFont assigned together: material getters test koreanMaterial
	/// and font getters test koreanFont, so setting only one would pair a Korean material with a
	/// default font or the reverse.
	/// </summary>
	public Material koreanMaterial;
	public TextAsset koreanFont;
	
	public Material chineseMaterial;
	public TextAsset chineseFont;
	
	public Material coinCostMaterial;
	public TextAsset coinCostFont;

	public Material diamondCostMaterial;
	public TextAsset diamondCostFont;

	/// <summary>
	/// Weapon name text defaults to the typewriter material; for Chinese and Japanese the branch
	/// turns on whether heiticMaterial is set.
	/// </summary>
	public Material	GetWeaponNameMaterial()
	{
		{					
			Language currentLanguage = GameController.instance.playerLanguage;		
			// The null check is folded into the Korean test: a Korean player with no
			// koreanMaterial fails this test, is not Chinese or Japanese either, and so falls
			// through to the typewriter default.
			if(currentLanguage==Language.Korean&&koreanMaterial!=null)				
				return koreanMaterial;		
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)			
			{
				if(heiticMaterial!=null)
					return chineseMaterial;
				else
					return typeWriterBlackMaterial;				
			}
			else			
				return typeWriterBlackMaterial;			
		}			
	}
	
	/// <summary>
	/// Mirrors GetWeaponNameMaterial on the font fields, so both return the same typeface for any
	/// language as long as each pair is assigned consistently.
	/// </summary>
	public TextAsset	GetWeaponNameFont()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanFont!=null)
				return koreanFont;				
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)														
			{
				if(heiticFont!=null)
					return chineseFont;
				else
					return typeWriterBlackFont;				
			}
			else
				return typeWriterBlackFont;
		}		
	}
	
	/// <summary>
	/// Store item names default to the brown stencil typeface, with the same Korean and
	/// Chinese/Japanese branching as the weapon name getters.
	/// </summary>
	public Material	GetStoreItemNameMaterial()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanMaterial!=null)
				return koreanMaterial;				
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)			
			{
				if(heiticMaterial!=null)
					return chineseMaterial;
				else			
					return brownStencilMaterial;				
			}
			else
				return brownStencilMaterial;
		}					
	}
	
	/// <summary>
	/// Font counterpart of GetStoreItemNameMaterial; falls back to brownStencilFont.
	/// </summary>
	public TextAsset	GetStoreItemNameFont()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanFont!=null)
				return koreanFont;				
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)								
			{
				if(heiticFont!=null)
					return chineseFont;
				else
					return brownStencilFont;
			}
			else
				return brownStencilFont;
		}
	}
	
	/// <summary>
	/// Store item descriptions default to the black Arial bevel typeface.
	/// </summary>
	public Material	GetStoreItemDescriptionMaterial()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanMaterial!=null)
				return koreanMaterial;			
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)			
			{
				if(heiticMaterial!=null)
					return chineseMaterial;
				else
					return blackArialBevelMaterial;
			}
			else
				return blackArialBevelMaterial;
		}			
	}
	
	/// <summary>
	/// Font counterpart of GetStoreItemDescriptionMaterial, testing koreanFont and heiticFont
	/// instead of the materials.
	/// </summary>
	public TextAsset	GetStoreItemDescriptionFont()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanFont!=null)
				return koreanFont;		
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)			
			{
				if(heiticFont!=null)
					return chineseFont;
				else
					return blackArialBevelFont;
			}
			else
				return blackArialBevelFont;
		}	
	}
	
	/// <summary>
	/// Cost text uses the same coin material for every language; no null or language check is made.
	/// </summary>
	public Material	GetCoinCostMaterial()
	{
		return coinCostMaterial;
	}
	
	public TextAsset	GetCoinCostFont()
	{
		return coinCostFont;
	}

	/// <summary>
	/// Like the coin cost getters, returns the diamond field unchanged whatever the language.
	/// </summary>
	public Material	GetDiamondCostMaterial()
	{
		return diamondCostMaterial;
	}

	public TextAsset	GetDiamondCostFont()
	{
		return diamondCostFont;
	}
	
	/// <summary>
	/// Speech-bubble text defaults to the cooperBlack typeface; for Chinese or Japanese it returns
	/// heiticMaterial when assigned and cooperBlack otherwise, so a Japanese player with no heitic
	/// material sees the default.
	/// </summary>
	public Material	GetBubbleMaterial()
	{
		Language currentLanguage = GameController.instance.playerLanguage;
		if(currentLanguage==Language.Korean&&koreanMaterial!=null)
			return koreanMaterial;
		else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)			
		{
			if(heiticMaterial!=null)
				return heiticMaterial;
			else
				return cooperBlackMaterial;			
		}
		else
			return cooperBlackMaterial;
	}
	
	/// <summary>
	/// Font counterpart of GetBubbleMaterial, testing heiticFont and koreanFont.
	/// </summary>
	public TextAsset	GetBubbleFont()
	{
		Language currentLanguage = GameController.instance.playerLanguage;
		if(currentLanguage==Language.Korean&&koreanFont!=null)
			return koreanFont;
		else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)										
		{
			if(heiticFont!=null)
				return heiticFont;
			else
				return cooperBlackFont;			
		}
		else
			return cooperBlackFont;
	}
	
	/// <summary>
	/// Alert titles follow the bubble pattern but default to the brown stencil typeface.
	/// </summary>
	public Material	GetAlertPanelTitleMaterial()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanMaterial!=null)
				return koreanMaterial;
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)			
			{
				if(heiticMaterial!=null)
					return heiticMaterial;
				else
					return brownStencilMaterial;
			}
			else
				return brownStencilMaterial;
		}			
	}
	
	public TextAsset	GetAlertPanelTitleFont()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanFont!=null)
				return koreanFont;
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)			
			{
				if(heiticFont!=null)
					return heiticFont;
				else
					return brownStencilFont;
			}
			else
				return brownStencilFont;	
		}
	}
	
	/// <summary>
	/// Alert descriptions default to the black Arial bevel typeface, or heitic for Chinese and
	/// Japanese when it is assigned.
	/// </summary>
	public Material	GetAlertPanelDescriptionMaterial()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanMaterial!=null)
				return koreanMaterial;
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)												
			{
				if(heiticMaterial!=null)
					return heiticMaterial;
				else
					return blackArialBevelMaterial;
			}
			else
				return blackArialBevelMaterial;
		}		
	}
	
	public TextAsset	GetAlertPanelDescriptionFont()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanFont!=null)
				return koreanFont;							
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)														
			{
				if(heiticFont!=null)
					return heiticFont;
				else
					return blackArialBevelFont;
			}
			else
				return blackArialBevelFont;
		}
	}
	
	/// <summary>
	/// Hint text defaults to the papyrus typeface, or heitic for Chinese and Japanese when it is
	/// assigned.
	/// </summary>
	public Material	GetHintMaterial()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanMaterial!=null)
				return koreanMaterial;						
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)						
			{
				if(heiticMaterial!=null)
					return heiticMaterial;
				else
					return papyrusMaterial;
			}
			else
				return papyrusMaterial;	
		}				
	}
	
	public TextAsset	GetHintFont()
	{
		{
			Language currentLanguage = GameController.instance.playerLanguage;
			if(currentLanguage==Language.Korean&&koreanFont!=null)
				return koreanFont;		
			else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)			
			{
				if(heiticFont!=null)
					return heiticFont;
				else
					return papyrusFont;
			}
			else
				return papyrusFont;
	     }
	}
	
	/// <summary>
	/// Korean, Chinese and Japanese get 0.18 and every other language gets 0.17; the initial 0.17
	/// is always overwritten by one of the branches.
	/// </summary>
	public float GetWeaponNameFontSize()
	{
		float retValue = 0.17f;
		Language currentLanguage = GameController.instance.playerLanguage;
		if(currentLanguage==Language.Korean)
			retValue = 0.18f;								
		else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)						
		{
			retValue = 0.18f;
		}
		else
			retValue = 0.17f;
		
		return retValue;
	}
	
	/// <summary>
	/// Every branch, including the heiticMaterial test, yields 0.2, so the result is 0.2 for any
	/// language.
	/// </summary>
	public float GetStoreItemNameFontSize()
	{
		float retValue = 0.2f;
		Language currentLanguage = GameController.instance.playerLanguage;			
		if(currentLanguage==Language.Korean)
			retValue = 0.2f;					
		else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)						
		{
			if(heiticMaterial!=null)
				retValue = 0.2f;
			else
				retValue = 0.2f;
		}
		else
			retValue = 0.2f;
		
		return retValue;
	}
	
	/// <summary>
	/// Returns 0.15 on every path.
	/// </summary>
	public float GetStoreItemDescriptionFontSize()
	{
		float retValue = 0.15f;
		
		Language currentLanguage = GameController.instance.playerLanguage;
		if(currentLanguage==Language.Korean)
			retValue = 0.15f;						
		else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)						
		{
			retValue = 0.15f;
		}
		else
			retValue = 0.15f;
		
		return retValue;	
	}
	
	/// <summary>
	/// Chinese and Japanese bubbles get 0.22; Korean and all other languages get 0.18.
	/// </summary>
	public float GetBubbleFontSize()
	{
		float retValue = 0.18f;
		Language currentLanguage = GameController.instance.playerLanguage;
		if(currentLanguage==Language.Korean)
			retValue = 0.18f;						
		else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)										
		{
			retValue = 0.22f;
		}
		else
			retValue = 0.18f;
		return retValue;
	}
	
	/// <summary>
	/// German is tested after the Korean and Chinese/Japanese groups: German yields 0.25, Korean or
	/// Chinese/Japanese yields 0.3, and any other language keeps 0.4.
	/// </summary>
	public float GetAlertPanelTitleFontSize()
	{
		float retValue = 0.4f;
		
		Language currentLanguage = GameController.instance.playerLanguage;
		if(currentLanguage==Language.Korean)
			retValue = 0.3f;						
		else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)						
		{
			retValue = 0.3f;
		}
		else if(currentLanguage==Language.German)
			retValue = 0.25f;
		else
			retValue = 0.4f;
		return retValue;
	}
	
	/// <summary>
	/// Only Korean differs, at 0.22; every other language gets 0.25.
	/// </summary>
	public float GetAlertPanelDescriptionFontSize()
	{
		float retValue = 0.25f;
		
		Language currentLanguage = GameController.instance.playerLanguage;
		if(currentLanguage==Language.Korean)
			retValue = 0.22f;				
		else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)						
		{
			retValue = 0.25f;
		}
		else
			retValue = 0.25f;
		
		return retValue;
	}
	
	/// <summary>
	/// Returns 0.25 on every path.
	/// </summary>
	public float GetHintFontSize()
	{
		float retValue = 0.25f;
		Language currentLanguage = GameController.instance.playerLanguage;
		if(currentLanguage==Language.Korean)
			retValue = 0.25f;					
		else if(currentLanguage==Language.Chinese_Trad||currentLanguage==Language.Chinese_Simp||currentLanguage==Language.Japanese)						
		{
			retValue = 0.25f;
		}
		else
			retValue = 0.25f;
		
		return retValue;
	}
	
	/// <summary>
	/// Returns chineseMaterial directly, without checking the player's language or testing for
	/// null, unlike the language-aware getters.
	/// </summary>
	public Material getChineseMaterial()
	{
		return chineseMaterial;	
	}
	
	/// <summary>
	/// Font counterpart of getChineseMaterial, with the same direct return.
	/// </summary>
	public TextAsset getChineseFont()
	{
		return chineseFont;	
	}
}
