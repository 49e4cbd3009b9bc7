/* Stands in for the game's native XMLLogic library (XMLParser.cs, DllImport "XMLLogic"): one cursor
   over one parsed document, written over libxml2. Only the functions XMLParser calls. C# bool is
   int here; text results are copied into the caller's 1024-byte buffer and their length returned. */
#include <string.h>
#include <libxml/parser.h>

static xmlDocPtr doc;
static xmlNodePtr cur;

static xmlNodePtr element(xmlNodePtr n)
{
	while (n && n->type != XML_ELEMENT_NODE)
		n = n->next;
	return n;
}

static int go(xmlNodePtr n)
{
	if (n)
		cur = n;
	return n != NULL;
}

static int put(const xmlChar *s, char *result)
{
	int n = s ? strlen((const char *)s) : 0;
	if (n > 1024)
		n = 1024;
	if (n)
		memcpy(result, s, n);
	return n;
}

/* Parses the bytes and stands on the root element. */
int initXML(const char *xml, int length)
{
	if (doc)
		xmlFreeDoc(doc);
	doc = xmlReadMemory(xml, length, NULL, NULL, XML_PARSE_NOBLANKS | XML_PARSE_NONET | XML_PARSE_NOERROR | XML_PARSE_NOWARNING);
	cur = doc ? xmlDocGetRootElement(doc) : NULL;
	return cur != NULL;
}

int desciende(void) { return cur && go(element(cur->children)); }

int asciende(void) { return cur && cur->parent && cur->parent->type == XML_ELEMENT_NODE && go(cur->parent); }

int avanza(void) { return cur && go(element(cur->next)); }

int goToNextChild(void) { return avanza(); }

/* The root's first element child. */
void goToRoot(void)
{
	if (doc && (cur = xmlDocGetRootElement(doc)))
		desciende();
}

int getValor(const char *name, int length, char *result)
{
	char key[256];
	xmlChar *v;
	int n;
	if (!cur || length >= (int)sizeof key)
		return 0;
	memcpy(key, name, length);
	key[length] = 0;
	v = xmlGetProp(cur, (const xmlChar *)key);
	n = put(v, result);
	xmlFree(v);
	return n;
}

int getValue(const char *name, int length, char *result) { return getValor(name, length, result); }

int getNombre(char *result) { return cur ? put(cur->name, result) : 0; }

int getChildName(char *result) { return getNombre(result); }
