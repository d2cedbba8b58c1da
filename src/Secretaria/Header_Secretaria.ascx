<%@ Control Language="C#" Inherits="PROJETO.Header_Secretaria" %>
<h1>Secretaria</h1>
