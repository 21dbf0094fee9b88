/*
 * Lists the three annotation styles a plus button can take.
 */
using UnityEngine;




public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
